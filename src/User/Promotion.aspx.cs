/*
 * User promotion page that lists active ads with their picture sizes and builds the user's
 * referral link. Its button fills two HTML files from text templates with the user id and the
 * host's pay URL. It then zips the whole payMate folder into a per-user archive under UserPakage
 * and redirects the browser to it. Before zipping, GetFiles deletes archives there that are a day
 * old or more.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
namespace WebPay.User
{
    public class Promotion : AdUnion.Web.UserBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Repeater adlist;

        /// <summary>
        /// Computed once per request and kept in HttpContext.Items, so later reads in the same
        /// request reuse the same Uri.
        /// </summary>
        public static Uri WebRoot
        {
            get
            {
                HttpContext current = System.Web.HttpContext.Current;
                if (current == null)
                {
                    throw new System.Net.WebException("The current HttpContext is null");
                }
                if (current.Items["absoluteurl"] == null)
                {
                    // GetLeftPart(Authority) keeps only the scheme, host and any non-default port,
                    // dropping path and query.
                    current.Items["absoluteurl"] = new Uri(current.Request.Url.GetLeftPart(UriPartial.Authority));
                }
                return current.Items["absoluteurl"] as Uri;
            }
        }

        public string _url = string.Empty;
        public string userurl = string.Empty;
        public int _gid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            _url = WebRoot.ToString();
            // The default link carries the user id as gmid, and a positive gid query value
            // replaces it with a gid link.
            userurl = OKXR.Payment.Configuration.GetConfig().SiteDomain + "/?gmid=" + this.UserId;

            if (OKXR.Common.OKXRRequest.GetInt("gid", 0) > 0)
            {
                userurl = OKXR.Payment.Configuration.GetConfig().SiteDomain + "/?gid=" + OKXR.Common.OKXRRequest.GetInt("gid", 0);
            }

            Init();
        }

        private void Init()
        {
            // Ads are joined to their pictures on Ads.ID = AdsPic.PicId and limited to AdsStatus
            // 1, newest first.
            string sql = "select * from Ads inner join AdsPic on Ads.ID = AdsPic.PicId where ads.AdsStatus = " + 1 + " order by id desc";
            DataTable dt = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            dt.Columns.Add("GetPhotoXY");

            if (OKXR.Common.OKXRRequest.GetInt("gid", 0) > 0)
            {
                _gid = OKXR.Common.OKXRRequest.GetInt("gid", 0);
            }
            foreach (DataRow Dr in dt.Rows)
            {
                // This builds a size label, so SizeX 468 and SizeY 60 give 468X60.
                Dr["GetPhotoXY"] = Dr["SizeX"] + "X" + Dr["SizeY"];
            }

            adlist.DataSource = dt;
            adlist.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Append is false, so each click overwrites both files in the single payMate folder
            // that is then zipped whole.
            StreamWriter sw = new System.IO.StreamWriter(Server.MapPath(@"/payMate/pay.html"), false, System.Text.Encoding.GetEncoding("UTF-8"));
            sw.WriteLine(PackageWrite(UserId));
            sw.Close();

            StreamWriter sw2 = new System.IO.StreamWriter(Server.MapPath(@"/payMate/广告选择.html"), false, System.Text.Encoding.GetEncoding("UTF-8"));
            sw2.WriteLine(SelectWrite(UserId));
            sw2.Close();

            ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
            fz.CreateEmptyDirectories = true;  // 创建空目录
            string path = Server.MapPath("/");
            string spath = "Pakage" + this.UserId;

            // The name depends only on the user id, so user 15 always gets Pakage15.rar. FastZip
            // writes zip format whatever the extension.
            string newname = spath + ".rar";
            try
            {
                GetFiles(path + @"UserPakage/");//删除UserPakage目录下一天前的压缩文件

                // Both branches write the same archive path, replacing any existing file, and
                // differ only in the alert text.
                if (System.IO.File.Exists(path + @"UserPakage/" + System.IO.Path.GetFileName(spath) + ".rar"))
                {
                    // Arguments are the archive path, the folder to pack, recursion into
                    // subfolders, and an empty file filter.
                    fz.CreateZip(path + @"UserPakage/" + newname, path + @"/payMate", true, "");
                    Response.Write("<script>alert('已成功压缩文件夹, 文件名已存在, 自动重命名为: " + newname + "')</script>");
                    Response.Redirect("../UserPakage/" + newname);
                    this.Dispose();
                }
                else
                {
                    fz.CreateZip(path + @"UserPakage/" + newname, path + @"/payMate", true, "");
                    Response.Write("<script>alert('已成功压缩文件夹, 文件名为: " + newname + "')</script>");
                    Response.Redirect("../UserPakage/" + newname);
                    this.Dispose();
                }

            }
            catch (Exception)
            {

                this.Dispose();
                // The page is disposed on failure too, and the bare throw keeps the original
                // exception and stack trace.
                throw;
            }
        }

        public void GetFiles(string dir)
        {
            try
            {
                string[] files = Directory.GetFiles(dir);
                string ext;
                string fname;
                DateTime dt;
                System.IO.FileInfo fi;
                foreach (string f in files)
                {
                    fname = f;
                    // The extension is the text after the last dot, or the whole path when it has
                    // no dot.
                    ext = fname.Substring(fname.LastIndexOf(".") + 1);
                    if (".rar".IndexOf(ext) > -1)
                    {
                        fi = new FileInfo(fname);
                        // Age is now minus creation time, and age.Days counts whole days, so a
                        // file 23 hours old is kept and one 25 hours old is deleted.
                        TimeSpan now = new System.TimeSpan(System.DateTime.Now.Ticks);
                        TimeSpan created = new TimeSpan(fi.CreationTime.Ticks);
                        TimeSpan age = now.Subtract(created);
                        if (age.Days >= 1)
                        {
                            File.Delete(fi.FullName);
                        }
                    }
                }
            }
            catch { }
        }

        protected void ddlServer_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public string PackageWrite(int gmid)
        {
            // PayUrl comes from the site record matched to the current request host.
            string adurl = WebInfoFactory.GetWebInfoBystring(OKXR.Common.OKXRRequest.GetHost()).PayUrl;
            StreamReader sr = new StreamReader(Server.MapPath(@"/soft/package.txt"), System.Text.Encoding.GetEncoding("GB2312"));
            string str = string.Empty;
            while (sr.Peek() != -1)
            {
                // Each line gets {$GMID$} and {$PAYURL$} replaced and is followed by \n\r. The
                // template is read as GB2312, while Button1_Click writes the result as UTF-8.
                str += (sr.ReadLine().Replace("{$GMID$}", gmid.ToString()).Replace("{$PAYURL$}", adurl.ToString())) + "\n\r";
            }
            sr.Close();
            return str;
        }

        public string SelectWrite(int gmid)
        {
            string adurl = WebInfoFactory.GetWebInfoBystring(OKXR.Common.OKXRRequest.GetHost()).PayUrl;
            StreamReader sr = new StreamReader(Server.MapPath(@"/soft/ADSelect.txt"), System.Text.Encoding.GetEncoding("GB2312"));
            string str = string.Empty;
            while (sr.Peek() != -1)
            {
                str += (sr.ReadLine().Replace("{$GMID$}", gmid.ToString()).Replace("{$PAYURL$}", adurl)) + "\n\r";
            }
            sr.Close();
            return str;
        }

        /// <summary>
        /// These helpers each load one AdsPic record by id and return its size, or one dimension of
        /// it, as text.
        /// </summary>
        public string GetPhotoXY(int id)
        {
            AdsPicInfo adsinfo = AdsPicFactory.GetInfo(id);
            return adsinfo.SizeX + "X" + adsinfo.SizeY;
        }

        public string GetPhotoX(int id)
        {
            AdsPicInfo adsinfo = AdsPicFactory.GetInfo(id);
            return adsinfo.SizeX.ToString();
        }

        public string GetPhotoY(int id)
        {
            AdsPicInfo adsinfo = AdsPicFactory.GetInfo(id);
            return adsinfo.SizeY.ToString();
        }
    }
}

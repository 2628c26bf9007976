/*
 * Lets an administrator fetch a zip archive from a typed URL into the Template folder and unpack
 * it there, streaming progress to the browser while it works. The button handler hides its own
 * inputs, then DownFile copies the response body to disk up to 1 KB at a time and calls ProcessBar
 * after each chunk. SetProcessBar runs before that loop, so its markup reaches the browser first.
 * When the download ends, UNZipFile extracts the same file name from the same folder and removes
 * the TemplateConfiguration cache entry.
 */
using System;
using System.IO;
using System.Net;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ICSharpCode.SharpZipLib.Zip;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class CreateTemplate : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtUrl;
        protected Button btnDownload;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before the download handler can run.
            Admin.chkAdmin(new int[] { 0 });
        }

        protected void btnDownload_Click(object sender, EventArgs e)
        {
            this.txtUrl.Visible = false;
            this.btnDownload.Visible = false;
            DownFile(this.txtUrl.Text);
        }

        #region 从指定URL下载文件
        /// <summary>
        /// 从指定URL下载文件
        /// </summary>
        /// <param name="URL">URL</param>
        public void DownFile(string URL)
        {
            int startIndex = URL.LastIndexOf('/', URL.Length - 1);
            // Takes the text after the last '/' as the file name: "a/b/tpl.zip" gives "/tpl.zip",
            // then " tpl.zip" after the replace and "tpl.zip" after Trim. A URL with no '/' makes
            // LastIndexOf return -1, and Substring then throws.
            string saveName = Path.GetFileName(URL.Substring(startIndex, URL.Length - startIndex).Replace('/', ' ').Trim());
            long currentlength = 0;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // ContentLength is cast to int and becomes the total that ProcessBar divides by.
            int size = (int)response.ContentLength;
            Stream stream = response.GetResponseStream();
            Stream fileStream = new FileStream(Server.MapPath("../Template//") + saveName, FileMode.Create);
            byte[] bBuffer = new byte[1024];
            int iBytesRead = stream.Read(bBuffer, 0, bBuffer.Length);
            SetProcessBar(saveName + ",正在努力下载中...", true);
            while (iBytesRead > 0)
            {
                currentlength += iBytesRead;
                fileStream.Write(bBuffer, 0, iBytesRead);
                ProcessBar((int)currentlength, size, saveName);
                iBytesRead = stream.Read(bBuffer, 0, bBuffer.Length);
            }
            fileStream.Close();
            stream.Close();
            Response.Write("<script>$d(\"loading\").innerHTML=\"<span style='color:red;'>" + saveName + ",解压完成。请刷新页面。</span>\";</script>");
            UNZipFile(saveName);

        }
        #endregion

        /// <summary>
        /// 处理进度条
        /// </summary>
        /// <param name="c">已完成值</param>
        /// <param name="t">总数</param>
        protected void ProcessBar(int c, int t, string filename)
        {
            // Percent uses c + 1 with integer division: c = 512 and t = 1024 give 51300 / 1024 =
            // 50, while c = t = 1024 gives 102500 / 1024 = 100, which switches the display to the
            // unzip message.
            int i = (c + 1) * 100 / t;

            Response.Write("<script>setPgb(" + i + ");</script>");
            if (i == 100)
            {
                Response.Write("<script>$d(\"proBar\").style.display = \"none\";$d(\"loading\").innerHTML=\"<span style='color:red;'>" + filename + ",正在努力解压中...</span> <img src='/Style/loading.gif'/>\";</script>");
            }
            // Flushing after each update pushes the script to the browser while the download is
            // still running.
            Response.Flush();
        }

        /// <summary>
        /// 设置进度条,参数是否要初始化进度条
        /// </summary>
        protected void SetProcessBar(string tit, bool IsInit)
        {
            if (IsInit)
            {
                System.IO.StreamReader sr = new StreamReader(Request.PhysicalApplicationPath + "/Manage/progressbar.html", System.Text.Encoding.Default);
                string showProcessBarString = sr.ReadToEnd();
                Response.Write(showProcessBarString);
                sr.Close();
                Response.Flush();
            }
            Response.Write("<script>initPgb('" + tit + "');</script>");
            Response.Flush();
        }

        #region 解压文件
        public void UNZipFile(string filename)
        {
            // A trailing separator is added so the prefix test below cannot match a sibling folder
            // whose name only starts with Template.
            string baseDir = Path.GetFullPath(Server.MapPath("../Template/"));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            using (ZipFile zf = new ZipFile(Server.MapPath("../Template/" + filename)))
            {
                foreach (ZipEntry entry in zf)
                {
                    string target = Path.GetFullPath(Path.Combine(baseDir, entry.Name));
                    // Entries whose resolved path falls outside the Template folder, such as names
                    // containing "..", are skipped rather than written.
                    if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = zf.GetInputStream(entry))
                    using (FileStream output = new FileStream(target, FileMode.Create))
                    {
                        byte[] buffer = new byte[4096];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                        }
                    }
                }
            }
            // Reached only after every entry is written, so the TemplateConfiguration entry leaves
            // the cache once the new files are in place.
            Cache.Remove("TemplateConfiguration");
        }
        #endregion
    }
}

/*
 * Lets a logged-in agent create or edit the one site record keyed by their user ID, and keeps the
 * web server's bindings in step with it. Page_Load puts the configured IIS site name into the
 * static GetDomain. On first display, Bind copies any stored record into the form and keeps its
 * domain in session. Button1_Click validates the form and saves the record. It then rebuilds the
 * user's QQ script from QQTemplate.html through QQwrite, JSQQ and KFQQ, and adds a host-header
 * binding for the domain to the IIS site that GetIISName finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
using OKXR.Payment;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Net;

using System.DirectoryServices;

namespace WebPay.Pman
{
    public class SiteInfo : AdUnion.Web.PUserBasepage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HiddenField JsSave;
        protected HiddenField hfnum;
        protected HiddenField kfSave;
        protected HiddenField kfnum;
        protected HiddenField hdTemplate;
        protected TextBox txtName;
        protected TextBox txtDomain;
        protected TextBox txtPayUrl;
        protected TextBox txtPhone;
        protected TextBox txtlogpaht;
        protected TextBox txtJSQQ;
        protected HtmlGenericControl jsqqpanle;
        protected TextBox txtKFQQ;
        protected HtmlGenericControl kefu;
        protected TextBox txtFooter;
        protected TextBox txtCode;
        protected Button Button1;

        /// <summary>
        /// Static, so one value is shared by every instance of this page; each Page_Load overwrites
        /// it before AddIISProt or RemoveIISProt read it.
        /// </summary>
        public static string GetDomain;
        /// <summary>
        /// A new page object is made per request, so this starts false and becomes true only when
        /// txtDomain_TextChanged fires on the same postback as the save.
        /// </summary>
        public bool isChange = false;

        protected void Page_Load(object sender, EventArgs e)
        {

            GetDomain = OKXR.Payment.Configuration.GetConfig().IISName;
            if (!IsPostBack)
            {
                // Fill the form only on the first request; on postbacks the controls keep the
                // user's edits through view state, and Bind would overwrite them.
                Bind();
            }
        }


        #region 添加IIS
        /// <summary>
        /// 添加可用的域名
        /// </summary>
        /// <param name="domain">域名</param>
        public void AddIISProt(string domain)
        {
            // The path is W3SVC plus the site entry name that GetIISName matches against the
            // configured ServerComment; if nothing matches, the path ends in "0".
            DirectoryEntry de = new DirectoryEntry("IIS://localhost/W3SVC/" + GetIISName(GetDomain));
            PropertyValueCollection ServerBindings = de.Properties["ServerBindings"];
            // Binding strings have the form IP:port:host, here the first local address, then 80,
            // then the lowercased domain.
            string addonStr = string.Format("{0}:{1}:{2}", IPAddress.Parse(GetIPAddress()), 80, domain);
            // The check stops repeated saves of an unchanged domain from adding duplicate
            // bindings; CommitChanges runs either way.
            if (!ServerBindings.Contains(addonStr))
            {
                ServerBindings.Add(addonStr);
            }
            de.CommitChanges();
        }
        protected void Bind()
        {
            jsqqpanle.InnerHtml = "";
            kefu.InnerHtml = "";
            // Site records are keyed by the user's own ID, so an ID above zero means this user
            // already has a site.
            AdUnion.Web.WebInfo webinfo = AdUnion.Web.WebInfoFactory.GetWebInfoById(this.UserId);

            if (webinfo.ID > 0)
            {
                // Kept for Button1_Click, which hands it to RemoveIISProt when the domain box was
                // changed.
                this.Session["olddomain"] = webinfo.Domain;
                txtDomain.Text = webinfo.Domain;
                txtPayUrl.Text = webinfo.PayUrl;
                txtFooter.Text = webinfo.Footer;
                txtName.Text = webinfo.Name;
                txtPhone.Text = webinfo.Phone;
                hdTemplate.Value = webinfo.TemplateId.ToString();
                txtCode.Text = webinfo.Code;
                txtJSQQ.Text = webinfo.Jsqq;
                txtKFQQ.Text = webinfo.Kfqq;
                txtlogpaht.Text = webinfo.LogoPath;
            }
        }
        #region 保存
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The same lookup picks the branch: an existing record (ID above 0) is updated,
            // otherwise a new one is added under the user's ID.
            AdUnion.Web.WebInfo webinfo = AdUnion.Web.WebInfoFactory.GetWebInfoById(this.UserId);

            if (webinfo.ID > 0)
            {
                AdUnion.Web.WebInfo Oldwebinfo = new WebInfo();
                // Looks up whoever already holds the entered domain; the value is lowercased to
                // match how this page stores Domain.
                string strsql = "SELECT * FROM [WebInfo] WHERE Domain=@Domain";
                System.Data.Common.DbDataReader dr = Database.ExecuteReader(CommandType.Text, strsql, Database.MakeInParam("@Domain", SqlDbType.NVarChar, 255, this.txtDomain.Text.ToLower()));
                if (dr.Read())
                {
                    Oldwebinfo.ID = (int)dr["ID"];
                    Oldwebinfo.TemplateId = dr["TemplateID"].ToString();
                    Oldwebinfo.Name = dr["Name"].ToString();
                    Oldwebinfo.Domain = dr["Domain"].ToString();
                    Oldwebinfo.Jsqq = dr["JSQQ"].ToString();
                    Oldwebinfo.Kfqq = dr["KFQQ"].ToString();
                    Oldwebinfo.Phone = dr["Phone"].ToString();
                    Oldwebinfo.Footer = dr["Footer"].ToString();
                    Oldwebinfo.Code = dr["Code"].ToString();
                    Oldwebinfo.PayUrl = dr["PayUrl"].ToString();
                }
                // Oldwebinfo keeps ID 0 when no row matches, which the check below treats as a
                // free domain.
                dr.Close();


                // Rejects only a domain held by a different user; a match on the user's own ID is
                // the normal case of saving an unchanged domain.
                if (Oldwebinfo.ID != 0 && Oldwebinfo.ID != this.UserId)
                {
                    MessageObject.Show("对不起该域名已被其它代理占用!");
                    return;
                }
                // Fields are copied onto webinfo before validation, but nothing is stored until
                // UpdateWebInfo, so any early return leaves the record untouched.
                webinfo.ID = this.UserId;
                webinfo.Domain = txtDomain.Text.ToLower();
                webinfo.PayUrl = txtPayUrl.Text.ToLower();
                webinfo.Footer = txtFooter.Text;
                webinfo.Name = txtName.Text;
                webinfo.Phone = txtPhone.Text;
                webinfo.Jsqq = txtJSQQ.Text;
                webinfo.Kfqq = txtKFQQ.Text;
                webinfo.TemplateId = hdTemplate.Value;
                webinfo.Code = txtCode.Text;
                // The extension is the text after the last dot, compared case-sensitively.
                // "img/logo.gif" passes, while "logo.GIF" and "logo.png" are rejected, and text
                // with no dot is compared whole. An empty path skips the check.
                if (txtlogpaht.Text != "" && txtlogpaht.Text.Substring(txtlogpaht.Text.LastIndexOf(".") + 1) != "gif")
                {
                    MessageObject.Show("只能为gif格式!");
                    return;
                }
                webinfo.LogoPath = txtlogpaht.Text;

                #region 判断
                if (txtName.Text == "")
                {
                    MessageObject.Show("网站名称不能为空!");
                    return;
                }
                if (txtDomain.Text == "")
                {
                    MessageObject.Show("域名不能为空!");
                    return;
                }
                if (txtPhone.Text == "")
                {
                    MessageObject.Show("联系电话不能为空!");
                    return;
                }
                // Each '|'-separated entry must contain a comma, because JSQQ and KFQQ read the
                // parts before and after it. "Tech,12345|Sales,67890" passes, but an empty box
                // splits into one empty entry and fails, so both QQ lists are required.
                if (txtJSQQ.Text.Split('|').Any(qq => qq.IndexOf(',') == -1))
                {
                    MessageObject.Show("技术QQ填写有误! ");
                    return;
                }
                if (txtKFQQ.Text.Split('|').Any(qq => qq.IndexOf(',') == -1))
                {
                    MessageObject.Show("客户QQ填写有误! ");
                    return;
                }
                #endregion

                // The record is saved before the script file and the IIS binding, so it stays
                // stored even if a later step fails.
                AdUnion.Web.WebInfoFactory.UpdateWebInfo(webinfo);
                //生成对应的qq
                StreamWriter sw = new StreamWriter(Server.MapPath("/Template/default/js/" + webinfo.ID + "qqservice.js"), false, Encoding.GetEncoding("GB2312"));
                sw.WriteLine(QQwrite(webinfo.Jsqq.Split('|').Length, webinfo));
                sw.Close();

                // IIS errors here, including a missing olddomain session value, are caught and
                // ignored, and the success message follows regardless.
                try
                {
                    if (isChange == true)
                    {
                        RemoveIISProt(this.Session["olddomain"].ToString());
                    }
                    AddIISProt(webinfo.Domain);

                }
                catch
                { }

                MessageObject.Show("信息编辑成功!");
            }
            else
            {
                // Copies and checks the same fields as the update branch, then adds a new record
                // instead of updating one.
                webinfo.ID = this.UserId;
                webinfo.Domain = txtDomain.Text.ToLower();
                webinfo.PayUrl = txtPayUrl.Text.ToLower();
                webinfo.Footer = txtFooter.Text;
                webinfo.Name = txtName.Text;
                webinfo.Phone = txtPhone.Text;
                webinfo.Jsqq = txtJSQQ.Text;
                webinfo.Kfqq = txtKFQQ.Text;
                webinfo.TemplateId = hdTemplate.Value;
                webinfo.Code = txtCode.Text;
                if (txtlogpaht.Text != "")
                {
                    if (txtlogpaht.Text.Substring(txtlogpaht.Text.LastIndexOf(".") + 1) != "gif")
                    {
                        MessageObject.Show("只能为gif格式!");
                        return;
                    }
                }

                webinfo.LogoPath = txtlogpaht.Text;

                #region 判断
                if (txtName.Text == "")
                {
                    MessageObject.Show("网站名称不能为空!");
                    return;
                }
                if (txtDomain.Text == "")
                {
                    MessageObject.Show("域名不能为空!");
                    return;
                }
                if (txtPhone.Text == "")
                {
                    MessageObject.Show("联系电话不能为空!");
                    return;
                }
                if (txtJSQQ.Text.Split('|').Any(qq => qq.IndexOf(',') == -1))
                {
                    MessageObject.Show("技术QQ填写有误! ");
                    return;
                }
                if (txtKFQQ.Text.Split('|').Any(qq => qq.IndexOf(',') == -1))
                {
                    MessageObject.Show("客户QQ填写有误! ");
                    return;
                }
                #endregion

                AdUnion.Web.WebInfoFactory.Add(webinfo);
                //生成对应的qq
                StreamWriter sw = new StreamWriter(Server.MapPath("/Template/default/js/" + webinfo.ID + "qqservice.js"), false, Encoding.GetEncoding("GB2312"));
                sw.WriteLine(QQwrite(webinfo.Jsqq.Split('|').Length, webinfo));
                sw.Close();

                try
                {
                    // Unlike the update branch, a binding failure here changes the message shown
                    // to the user.
                    AddIISProt(webinfo.Domain);
                    MessageObject.Show("信息编辑成功! ");
                }
                catch
                {
                    MessageObject.Show("信息编辑成功!自动绑定域名失败。。。 ");
                }

            }
        }
        #endregion
        /// <summary>
        /// 获取IIS的站点名
        /// </summary>
        /// <param name="IISname">您的IIS中的站点名称</param>
        /// <returns>IIS的站点名</returns>
        public string GetIISName(string IISname)
        {
            //获得IIS中的所有的站点对象
            List<DirectoryEntry> ths = new List<DirectoryEntry>();
            DirectoryEntry iisWeb = new DirectoryEntry("IIS://localhost/W3SVC");
            // Every child of W3SVC is collected before matching display names.
            foreach (DirectoryEntry child in iisWeb.Children)
            {
                ths.Add(child);
            }
            //匹配站点名称,找到对应的站点名,返回出去
            foreach (DirectoryEntry th in ths)
            {
                // ServerComment holds the site's display name; both sides are trimmed before
                // comparing. The returned value is the entry's name, which becomes the last part
                // of the metabase path.
                string Name = th.Properties["ServerComment"].Value.ToString();
                if (IISname.Trim() == Name.Trim())
                {
                    return th.Name;
                }
            }
            return "0";
        }
        /// <summary>
        /// 获取本机的IP
        /// </summary>
        public string GetIPAddress()
        {
            // Takes the first address DNS returns for this host, so on a host with several
            // addresses the binding uses whichever is listed first.
            IPAddress _ipinfo = Dns.Resolve(Dns.GetHostName()).AddressList[0];
            return _ipinfo.ToString();
        }
        /// <summary>
        /// 技术qq横屏
        /// </summary>
        /// <param name="_webinfo">站点信息</param>
        protected string JSQQ(AdUnion.Web.WebInfo _webinfo)
        {
            // Builds one JavaScript array assignment per technical QQ entry, numbered from 1, for
            // the template's {$JSQQ$} slot.
            string _setqq = string.Empty;
            int topn = 1;
            foreach (string nowqq in _webinfo.Jsqq.Split('|'))
            {
                // Entries are read as "name,number": the number goes into the tencent link and
                // title, and the name then the number form the visible text. A first entry
                // "Tech,12345" yields theAds[1]='<li ...>Tech12345</a></li>'.
                _setqq += "theAds[" + topn + "]='<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + EncodeForScript(nowqq.Split(',')[1]) + "&amp;Menu=yes\" title=\"" + EncodeForScript(nowqq.Split(',')[1]) + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + EncodeForScript(nowqq.Split(',')[0]) + EncodeForScript(nowqq.Split(',')[1]) + "</a></li>'\r\n";
                topn = topn + 1;
            }
            return _setqq;
        }
        /// <summary>
        /// 客服qq文字
        /// </summary>
        /// <param name="_webinfo">站点信息</param>
        protected string KFQQ(AdUnion.Web.WebInfo _webinfo)
        {
            // Produces plain HTML list items for {$KFQQ$}; only HTML encoding is applied, because
            // this text is not placed inside a script string.
            string _setqq = string.Empty;
            int topn = 1;
            foreach (string nowqq in _webinfo.Kfqq.Split('|'))
            {
                _setqq += "<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + HttpUtility.HtmlEncode(nowqq.Split(',')[1]) + "&amp;Menu=yes\" title=\"" + HttpUtility.HtmlEncode(nowqq.Split(',')[1]) + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + HttpUtility.HtmlEncode(nowqq.Split(',')[0]) + HttpUtility.HtmlEncode(nowqq.Split(',')[1]) + "</a></li>";
                topn = topn + 1;
            }
            return _setqq;
        }
        private static string EncodeForScript(string value)
        {
            // HTML-encodes first so the value shows as literal text once the script inserts it
            // into the page. Then it escapes quotes and backslashes so the value cannot close the
            // single-quoted literal early.
            return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(value));
        }
        /// <summary>
        /// Reads QQTemplate.html line by line, applies all four placeholder replacements to each
        /// line, and rejoins the lines with CRLF.
        /// </summary>
        public string QQwrite(int length, AdUnion.Web.WebInfo _webinfo)
        {
            StreamReader sr = new StreamReader(Server.MapPath("/Template/default/QQTemplate.html"), Encoding.GetEncoding("GB2312"));
            string html = string.Empty;
            while (sr.Peek() != -1)
            {
                // The phone comes from the form box, not _webinfo; when called from Button1_Click
                // both hold the same text.
                html = html + sr.ReadLine().Replace("{$JSQQ$}", JSQQ(_webinfo))
                            .Replace("{$KFQQ$}", KFQQ(_webinfo))
                            .Replace("{$phone$}", HttpUtility.HtmlEncode(txtPhone.Text))
                            .Replace("{$length$}", length.ToString()) + "\r\n";
            }
            sr.Close();
            return html;

        }
        /// <summary>
        /// 移除可用的域名
        /// </summary>
        /// <param name="domain">域名</param>
        public void RemoveIISProt( string domain)
        {
            // Builds the same path and binding string as AddIISProt, so a binding added there
            // matches exactly here; an absent binding leaves the list unchanged.
            DirectoryEntry de = new DirectoryEntry("IIS://localhost/W3SVC/" + GetIISName(GetDomain));
            PropertyValueCollection ServerBindings = de.Properties["ServerBindings"];
            string addonStr = string.Format("{0}:{1}:{2}", IPAddress.Parse(GetIPAddress()), 80, domain);
            if (ServerBindings.Contains(addonStr))
            {
                ServerBindings.Remove(addonStr);
            }
            de.CommitChanges();
        }
        /// <summary>
        /// Runs on a postback before the button's click handler when the domain text differs from
        /// its previous value.
        /// </summary>
        protected void txtDomain_TextChanged(object sender, EventArgs e)
        {
            isChange = true;
            this.Session["newdomain"] = txtDomain.Text;
        }
        #endregion





    }



}

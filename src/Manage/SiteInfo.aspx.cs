/*
 * Edits the site settings row with ID 1. The _webinfo field loads that row, and Bind copies it
 * into the form. Button1_Click validates the input, updates the WebInfo table, rebuilds
 * 1qqservice.js from QQTemplate.html through QQwrite, saves the two registration settings and
 * redirects. JSQQ and KFQQ turn "name,number" entries separated by "|" into list markup for that
 * script.
 */
using System;
using System.Data;
using OKXR.Payment;
using OKXR.Utils;
using AdUnion.Web;
using System.IO;
using System.Text;
using OKXR.Common;
using System.Data.SqlClient;

namespace WebPay.Manage
{
    public partial class SiteInfo : System.Web.UI.Page
    {
        /// <summary>
        /// A new page object is created per request, so this initializer re-reads row 1 on every
        /// request, postbacks included.
        /// </summary>
        WebInfo _webinfo = WebInfoFactory.GetWebInfoById(1);

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(new int[] { 0 });
            if (!IsPostBack)
            {
                Bind();

                // FindByValue returns null when no item matches, IndexOf then gives -1, and a
                // SelectedIndex of -1 clears the selection.
                ddlstatus.SelectedIndex = ddlstatus.Items.IndexOf(ddlstatus.Items.FindByValue(Configuration.GetConfig().register));
                ddlopen.SelectedIndex = ddlopen.Items.IndexOf(ddlopen.Items.FindByValue(Configuration.GetConfig().openRegister));
            }
        }

        protected void Bind()
        {
            jsqqpanle.InnerHtml = "";
            kefu.InnerHtml = "";
            txtDomain.Text = _webinfo.Domain;
            txtPayUrl.Text = _webinfo.PayUrl;
            txtFooter.Text = _webinfo.Footer;
            txtName.Text = _webinfo.Name;
            txtPhone.Text = _webinfo.Phone;
            // The template ID is only shown here; Button1_Click does not write it back.
            hdTemplate.Value = _webinfo.TemplateId.ToString();            
            txtCode.Text = _webinfo.Code;
            txtJSQQ.Text = _webinfo.Jsqq;
            txtKFQQ.Text = _webinfo.Kfqq;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            WebInfo _tmp = new WebInfo();
            _tmp.ID = 1;
            // Domain and PayUrl are lowercased before saving, while the other fields are kept as
            // typed.
            _tmp.Domain = txtDomain.Text.ToLower();
            _tmp.PayUrl = txtPayUrl.Text.ToLower();
            _tmp.Footer = txtFooter.Text;
            _tmp.Name = txtName.Text;
            _tmp.Phone = txtPhone.Text;
            _tmp.Jsqq = txtJSQQ.Text;
            _tmp.Kfqq = txtKFQQ.Text;
            _tmp.Code = txtCode.Text;


            if (txtName.Text == "")
            {
                MessageObject.Show("网站名称不能为空!");
            }
            else if (txtDomain.Text == "")
            {
                MessageObject.Show("域名不能为空!");
            }
            else if (txtPhone.Text == "")
            {
                MessageObject.Show("联系电话不能为空!");
            }
            else if (Array.Exists(txtJSQQ.Text.Split('|'), qq => qq.IndexOf(',') == -1))
            {
                MessageObject.Show("技术QQ填写有误! ");
            }
            else if (Array.Exists(txtKFQQ.Text.Split('|'), qq => qq.IndexOf(',') == -1))
            {
                MessageObject.Show("客户QQ填写有误! ");
            }
            else
            {
                StringBuilder _strSql = new StringBuilder();
                _strSql.Append("update WebInfo ");
                _strSql.Append("set Code=@Code,Domain=@Domain,Footer=@Footer,JSQQ=@JSQQ,KFQQ=@KFQQ,Name=@Name,PayUrl=@PayUrl,Phone=@Phone");
                _strSql.Append(" where ID=@ID");
                // Values are assigned by index below, so their order has to match this
                // declaration.
                SqlParameter[] _var ={
                                           new SqlParameter("@ID",SqlDbType.Int,4),   
						                   new SqlParameter("@Name",SqlDbType.VarChar,100),
						                   new SqlParameter("@Domain",SqlDbType.VarChar,500),
                                           new SqlParameter("@JSQQ",SqlDbType.VarChar,300),
                                           new SqlParameter("@KFQQ",SqlDbType.VarChar,300),
                                           new SqlParameter("@Phone",SqlDbType.VarChar,50),
                                           new SqlParameter("@Footer",SqlDbType.VarChar,500),
                                           new SqlParameter("@Code",SqlDbType.VarChar,500),
                                           new SqlParameter("@PayUrl",SqlDbType.VarChar,500)
                                    };
                _var[0].Value = _tmp.ID;
                _var[1].Value = _tmp.Name;
                _var[2].Value = _tmp.Domain;
                _var[3].Value = _tmp.Jsqq;
                _var[4].Value = _tmp.Kfqq;
                _var[5].Value = _tmp.Phone;
                _var[6].Value = _tmp.Footer;
                _var[7].Value = _tmp.Code;
                _var[8].Value = _tmp.PayUrl;
                Database.ExecuteNonQuery(CommandType.Text, _strSql.ToString(), _var);
                // Only these two fields are copied back because JSQQ and KFQQ read _webinfo while
                // QQwrite builds the script.
                _webinfo.Jsqq = _tmp.Jsqq;
                _webinfo.Kfqq = _tmp.Kfqq;
                // The script file is overwritten in GB2312, the same encoding QQwrite uses to read
                // its template.
                StreamWriter sw = new StreamWriter(Server.MapPath("/Template/default/js/1qqservice.js"), false, System.Text.Encoding.GetEncoding("GB2312"));
                // The length placeholder gets the count of technical entries, which is one per "|"
                // piece.
                sw.WriteLine(QQwrite(_tmp.Jsqq.Split('|').Length));
                sw.Close();
                Bind();
                // The settings are saved only after the database update and the file write return,
                // so an exception in either leaves them unchanged.
                Configuration.SetConfig("register", ddlstatus.SelectedValue);
                Configuration.SetConfig("openRegister", ddlopen.SelectedValue);
                // The redirect reloads the page, so the form is rebuilt from the saved row.
                Response.Redirect("siteinfo.aspx");
            }
        }

        #region QQ
        /// <summary>
        /// Builds one script statement per entry, numbered from 1. For example,
        /// "Tech,12345|Sales,678" gives theAds[1], a link with uin=12345 and text "Tech12345", and
        /// theAds[2] with uin=678. Split(',')[1] needs a comma in every entry.
        /// </summary>
        protected string JSQQ()
        {
            string _str = string.Empty;
            int i = 1;
            foreach (string item in _webinfo.Jsqq.Split('|'))
            {
                _str += "theAds[" + i + "]='<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + item.Split(',')[1] + "&amp;Menu=yes\" title=\"" + item.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + item.Split(',')[0] + item.Split(',')[1] + "</a></li>'\r\n";
                i++;
            }
            return _str;
        }

        /// <summary>
        /// Builds the same list item markup as JSQQ but without indices, joined into one HTML
        /// string.
        /// </summary>
        protected string KFQQ()
        {
            string _str = string.Empty;

            foreach (string item in _webinfo.Kfqq.Split('|'))
            {
                _str += "<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + item.Split(',')[1] + "&amp;Menu=yes\" title=\"" + item.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + item.Split(',')[0] + item.Split(',')[1] + "</a></li>";
            }
            return _str;
        }



        /// <summary>
        /// Reads the template line by line, replaces the four placeholders in each line, and joins
        /// the lines with "\r\n". JSQQ and KFQQ are rebuilt for every line read, and the phone
        /// number comes from the text box rather than the saved row.
        /// </summary>
        public string QQwrite(int length)
        {


            StreamReader sr = new StreamReader(Server.MapPath("/Template/default/QQTemplate.html"), System.Text.Encoding.GetEncoding("GB2312"));
            string html = string.Empty;

            while ((sr.Peek() != -1))
            {
                html = html + sr.ReadLine().Replace("{$JSQQ$}", JSQQ())
                                            .Replace("{$KFQQ$}", KFQQ())
                                            .Replace("{$phone$}", txtPhone.Text)
                                            .Replace("{$length$}", length.ToString()) + "\r\n";
            }

            sr.Close();
            return html;
        }
        #endregion
    }
}

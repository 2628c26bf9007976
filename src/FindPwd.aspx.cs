/*
 * Handles the forgot-password page. A GET renders the form from a template. A POST looks up the
 * account by the submitted user name, records a reset request through the UP_PwdLog_ADD procedure,
 * and emails an HTML message containing a link built from the new log row's ID and a random token.
 * GetUserInfoByName supplies the account row, which feeds both the log parameters and the
 * recipient address. SendMail delivers the finished body. The log insert has to succeed before any
 * mail is built, because the link needs the ID the procedure hands back.
 */
using System;
using AdUnion.Web;
using OKXR.Common;
using System.Text;
using System.Data.SqlClient;
using WebPay.App_Code;

namespace WebPay
{
    public partial class FindPwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (OKXRRequest.IsPost())
            {
                // A name with no matching row returns an unfilled UserInfo, because only a row
                // read from the table sets ID. The check below needs ID above zero, so for an
                // unknown name nothing is logged, mailed or shown.
                UserInfo _userinfo = GetUserInfoByName(Request.Form["txtUserName"].ToString());
                int logId = 0;
                // The "N" format gives 32 hex digits with no hyphens. The token therefore fits the
                // 50-character @token parameter and can sit in the link's query string without
                // escaping.
                string key = Guid.NewGuid().ToString("N");
                if (_userinfo.ID > 0)
                {
                    // This parameter is kept in its own variable so its Value can be read after
                    // the call, when the procedure has filled it with the new log row's ID.
                    SqlParameter idParam = Database.MakeOutParam("@ID", System.Data.SqlDbType.Int, 4);
                    // @newpwd goes in empty and @status as 1. @token carries the same key that is
                    // placed in the emailed link, so the log row and the URL share one token.
                    SqlParameter[] parameters ={
				        idParam,
						    Database.MakeInParam("@uid",System.Data.SqlDbType.Int,4,_userinfo.ID),
						    Database.MakeInParam("@username",System.Data.SqlDbType.VarChar,50,_userinfo.UserName),
						    Database.MakeInParam("@oldpwd",System.Data.SqlDbType.VarChar,100,_userinfo.Password),
						    Database.MakeInParam("@newpwd",System.Data.SqlDbType.VarChar,100,""),
						    Database.MakeInParam("@status",System.Data.SqlDbType.Int,4,1),
						    Database.MakeInParam("@addtimer",System.Data.SqlDbType.DateTime,4,DateTime.Now),
						    Database.MakeInParam("@token",System.Data.SqlDbType.VarChar,50,key)};

                    // Only an affected-row count of exactly 1 counts as success. Any other count
                    // skips the mail and leaves logId at 0.
                    if (Database.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "UP_PwdLog_ADD", parameters) == 1)
                    {
                        // The output parameter only holds the new row's ID after ExecuteNonQuery
                        // has run, which is why this read comes after the call.
                        logId = (int)idParam.Value;
                        //记录成功后发送重设密码链接到用户邮箱

                        StringBuilder _html = new StringBuilder();
                        // The body is a full HTML document with inline styles, declared as gb2312
                        // in its meta tag. The site name, domain and logo come from the WebInfo
                        // record matched to the request host, and that record is looked up again
                        // at each use below.
                        _html.Append("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
                        _html.Append("<html>");
                        _html.Append("<head>");
                        _html.Append("<title>" + _userinfo.UserName + "重设密码</title>");
                        _html.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">");
                        _html.Append("<style>BODY {\tPADDING-RIGHT: 10px; PADDING-LEFT: 10px; FONT-SIZE: 14px; PADDING-BOTTOM: 8px; MARGIN: 0px; LINE-HEIGHT: 25px; PADDING-TOP: 8px; FONT-FAMILY: arial,verdana,sans-serif}");
                        _html.Append("PRE {PADDING-RIGHT: 10px; PADDING-LEFT: 10px; FONT-SIZE: 14px; PADDING-BOTTOM: 8px; MARGIN: 0px; LINE-HEIGHT: 25px; PADDING-TOP: 8px; FONT-FAMILY: arial,verdana,sans-serif; WORD-WRAP: break-word}");
                        _html.Append(".rm_line {BORDER-TOP: #f1f1f1 2px solid; FONT-SIZE: 0px; MARGIN: 15px 0px}");
                        _html.Append(".atchImg IMG {BORDER-RIGHT: #c3d9ff 2px solid; BORDER-TOP: #c3d9ff 2px solid; BORDER-LEFT: #c3d9ff 2px solid; BORDER-BOTTOM: #c3d9ff 2px solid}");
                        _html.Append(".lnkTxt {COLOR: #0066cc}");
                        _html.Append(".rm_PicArea * {FONT-WEIGHT: 700; FONT-SIZE: 14px; FONT-FAMILY: Arial, sans-serif}");
                        _html.Append(".fbk3 {COLOR: #333; LINE-HEIGHT: 160%}");
                        _html.Append(".fTip {FONT-WEIGHT: normal; FONT-SIZE: 11px}");
                        _html.Append("</style>");
                        _html.Append("<meta content=\"MSHTML 6.00.6000.17092\" name=\"GENERATOR\">");
                        _html.Append("</head>");
                        _html.Append("<body>");
                        _html.Append("<table cellspacing=\"0\" width=\"100%\" bgcolor=\"#f9f9f9\" border=\"0\">");
                        _html.Append("<tbody>");
                        _html.Append("<tr>");
                        _html.Append("<td>");
                        _html.Append("<table style='font-size: 12px; margin: 20px auto' cellspacing='0' cellpadding='0'");
                        _html.Append("width='700' border='0'>");
                        _html.Append("<tbody>");
                        _html.Append("<tr>");
                        _html.Append("<td colspan='2'>");
                        _html.Append("<h1>");
                        // The heading is the site logo, linked to the host's domain and titled
                        // with the site name.
                        _html.Append(" <a title='" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Name + "' href='http://" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Domain + "' target='_blank'>");
                        _html.Append("<img src='http://" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Domain + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).LogoPath + "' border='0'></a></h1>");
                        _html.Append("</td>");
                        _html.Append("</tr>");
                        _html.Append(" <tr>");
                        _html.Append("<td style='padding-left: 10px' valign='center' colspan='2' height='40'>");
                        _html.Append("<font style='font-size: 14px'><strong>Hi, " + _userinfo.UserName + "</strong></font></td>");
                        _html.Append("</tr>");
                        _html.Append("<tr>");
                        _html.Append("<td style='padding-left: 10px' valign='center' colspan='2' height='40'>");
                        _html.Append("<font style='font-size: 14px'>" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Name + "客户中心。</font></td>");
                        _html.Append("</tr>");
                        _html.Append("<tr>");
                        _html.Append("<td style='padding-left: 10px' colspan='2' height='40'>");
                        _html.Append("<font style='font-size: 14px'>请点击下面的链接完成重置密码：</font></td>");
                        _html.Append("</tr>");
                        _html.Append("<tr>");
                        _html.Append(" <td style='padding-left: 10px' colspan='2'>");
                        _html.Append(" <font style='font-size: 14px'><a style='color: #0000cc; text-decoration: underline' href='http://" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Domain + "/pwd.aspx?ID=" + logId + "&key=" + key + "' target='_blank'>http://" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Domain + "/pwd.aspx?ID=" + logId + "&key=" + key + "</a></font></td>");
                        _html.Append("</tr>");
                        _html.Append("<tr>");
                        _html.Append(" <td style='padding-left: 10px; height: 40px;' colspan='2'>");
                        _html.Append("<span style='font-size: 12px; color: #999'>如果以上链接无法点击，请将上面的地址复制到你的浏览器(如IE)的地址栏进入。</span></td>");
                        _html.Append("</tr>");
                        _html.Append(" <tr>");
                        _html.Append(" <td style='border-top: #ededed 1px solid; padding-left: 10px' colspan='2' height='35'>");
                        _html.Append("   <span style='font-weight: bold; font-size: 14px; color: #f60'>" + WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost()).Name + "</span></td>");
                        _html.Append("</tr>");
                        _html.Append("</tbody>");
                        _html.Append("</table>");
                        _html.Append(" </td>");
                        _html.Append(" </tr>");
                        _html.Append(" </tbody>");
                        _html.Append("</table>");
                        _html.Append("</body>");
                        _html.Append("</html>");
                        //发送邮件
                        SendMail(_userinfo.Email.Trim(), _userinfo.UserName + "重设密码", _html.ToString());
                        // This is shown once the log insert succeeded and SendMail has returned.
                        // SendMail returns normally whether or not delivery worked.
                        OKXR.Utils.MessageObject.Show("密码已发送至您邮箱,注意查收!");
                    }
                    else
                    {
                        // A failed insert sends no mail and shows no message.
                        logId = 0;
                    }
                }
            }
            else
            {
                // Non-POST requests render the page from the template instead of running the reset
                // flow.
                new HtmlFindPassWord().LoadTemplate();
            }
        }
        /// <summary>
        /// Returns a UserInfo filled from the first ADUser row whose username equals the argument,
        /// or an unfilled one when none matches. The name is passed as a parameter, not spliced
        /// into the SQL text.
        /// </summary>
        public static UserInfo GetUserInfoByName(string username)
        {
            UserInfo _info = new UserInfo();
            string _strSql = "SELECT * FROM [ADUser] WHERE [username]=@username";

            SqlParameter[] parameters ={ Database.MakeInParam("@username", System.Data.SqlDbType.VarChar, 100, username) };

            using (System.Data.Common.DbDataReader _ds = Database.ExecuteReader(System.Data.CommandType.Text, _strSql, parameters))
            {
                // Only the first row is read; any further rows with the same name are ignored.
                if (_ds.Read())
                {
                    // The direct casts here and for CPADrate, CPSDrate and Status need these
                    // columns to hold non-null int values.
                    _info.ID = (int)_ds["ID"];
                    _info.UserName = _ds["UserName"].ToString();
                    _info.Password = _ds["Password"].ToString();
                    _info.CPADrate = (int)_ds["CPADrate"];
                    _info.CPSDrate = (int)_ds["CPSDrate"];
                    _info.Email = _ds["Email"].ToString();
                    _info.QQ = _ds["QQ"].ToString();
                    _info.Tel = _ds["TEL"].ToString();
                    _info.PayeeName = _ds["PayeeName"].ToString();
                    _info.Account = _ds["Account"].ToString();
                    _info.PayeeBank = _ds["PayeeBank"].ToString();
                    _info.Bank_Address = _ds["Bank_Address"].ToString();
                    _info.Status = (int)_ds["Status"];
                    _info.LastLoginIp = _ds["LastLoginIp"].ToString();
                    // Dates and Money go through their text form and are parsed with the current
                    // culture. A NULL column turns into an empty string, which these Parse calls
                    // reject with a FormatException.
                    _info.LastLoginTime = DateTime.Parse(_ds["LastLoginTime"].ToString());
                    _info.RegTime = DateTime.Parse(_ds["RegTime"].ToString());
                    _info.Money = Decimal.Parse(_ds["Money"].ToString());
                    // DBNull.ToString() is empty, so the four optional columns U_Group, Agent_Id,
                    // Member_Type and Integral are set only when they hold a value. Otherwise each
                    // property keeps its default.
                    if (!string.IsNullOrEmpty(_ds["U_Group"].ToString()))
                        _info.U_Group = int.Parse(_ds["U_Group"].ToString());
                    if (!string.IsNullOrEmpty(_ds["Agent_Id"].ToString()))
                        _info.Agent_Id = int.Parse(_ds["Agent_Id"].ToString());
                    _info.WebUrl = _ds["WebUrl"].ToString();
                    if (!string.IsNullOrEmpty(_ds["Member_Type"].ToString()))
                        _info.Member_Type = int.Parse(_ds["Member_Type"].ToString());

                    if (!string.IsNullOrEmpty(_ds["Integral"].ToString()))
                        _info.Integral = int.Parse(_ds["Integral"].ToString());

                }
            }
            return _info;
        }
        /// <summary>
        /// Sends an HTML message from a fixed sender address, whose display name is the current
        /// host's site name plus a suffix. SSL is forced on, and the remaining SMTP settings come
        /// from configuration. Any exception from Send is caught and discarded, so the caller gets
        /// no sign of a failed delivery.
        /// </summary>
        public static void SendMail(string Toemail, string Title, string Content)
        {
            System.Net.Mail.MailMessage myEmail = new System.Net.Mail.MailMessage();
            myEmail.From = new System.Net.Mail.MailAddress("service@mailer.example", WebInfoFactory.GetWebInfoBystring(OKXR.Common.OKXRRequest.GetHost()).Name + "客户中心");
            myEmail.To.Add(Toemail);
            myEmail.Subject = Title;
            myEmail.Body = Content;
            myEmail.IsBodyHtml = true;
            // The parameterless constructor takes host, port and credentials from the
            // system.net/mailSettings/smtp configuration section.
            System.Net.Mail.SmtpClient smtpclient = new System.Net.Mail.SmtpClient();
            smtpclient.EnableSsl = true;
            // Mono's SmtpClient does not take the delivery method from web.config: set it from there.
            System.Net.Configuration.SmtpSection smtp = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // The pickup directory only matters when the configured delivery method writes to a
            // folder instead of sending over the network.
            smtpclient.DeliveryMethod = smtp.DeliveryMethod; smtpclient.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;

            try
            {
                smtpclient.Send(myEmail);
            }
            catch (Exception)
            {
            }
        }
    }
}

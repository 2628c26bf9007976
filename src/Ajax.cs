/*
 * Answers small AJAX-style requests in a single page load. Each query flag selects its own block,
 * and several blocks can run in one request, because only the login check in the last block
 * returns early. The blocks write back one of: a plain-text token (True, False, NoLogin or Error),
 * an HTML contact panel, a logo path, or a status message. Session["UserId"] is the shared state
 * that gates the two blocks that change user data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using OKXR.Common;
using AdUnion.Web;
using ICSharpCode.SharpZipLib.Zip;


namespace WebPay
{
    public class Ajax : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            // Reports whether the given user name already exists. Any exception from the lookup is
            // caught and written as the text Error instead of surfacing as a server error page.
            if (OKXRRequest.GetString("existsusername") == "true")
            {

                try
                {
                    if (UserFactory.ExistsUserName(OKXRRequest.GetString("UserName")))
                    {
                        Response.Write("True");
                    }
                    else
                    {
                        Response.Write("False");
                    }
                }
                catch
                {
                    Response.Write("Error");
                }
            }

            if (OKXRRequest.GetString("edituserinfo") == "true")
            {

                try
                {
                    // Only email, phone and QQ are overwritten. Every other field keeps the value
                    // just loaded, so the update writes back a complete record.
                    if (Session["UserId"] != null)
                    {
                        UserInfo userinfo = UserFactory.GetUserInfoById((int)Session["UserId"]);
                        userinfo.Email = OKXRRequest.GetString("Email");
                        userinfo.Tel = OKXRRequest.GetString("Tel");
                        userinfo.QQ = OKXRRequest.GetString("QQ");
                        if (UserFactory.UpdateUserInfo(userinfo))
                        {
                            Response.Write("True");
                        }
                        else
                        {
                            Response.Write("False");
                        }
                    }
                    else
                    {
                        Response.Write("NoLogin");
                    }
                }
                catch
                {
                    Response.Write("Error");
                }
            }

            if (OKXRRequest.GetString("domain") == "2")
            {
                WebInfo web = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
                // ID 0 means no site record matched the request host, so site record 1 is used
                // instead.
                if (web.ID == 0)
                {
                    web = WebInfoFactory.GetWebInfoById(1);
                }
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<div class=t></div>");
                sb.AppendLine("<div class=con>");
                sb.AppendLine("<h2>推广经理</h2><a style=\"padding-right: 4px; margin-top: -18px; display: block; float: right\" onclick=divout(); href=\"#\"><img src=\"/template/default/style/gbi.gif\"></a>");
                sb.AppendLine("<ul>");

                // Each Jsqq and Kfqq entry is read as "label,number", with entries separated by
                // '|'. For the entry "Sales,12345" the link targets uin 12345 and its text reads
                // Sales12345. Empty segments between separators are dropped by RemoveEmptyEntries.
                string[] jsqq = web.Jsqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string qq in jsqq)
                {
                    sb.AppendLine("<li class=\"odd\"><a href=\"tencent://message/?uin=" + qq.Split(',')[1] + "&amp;Menu=yes\" title=\"" + qq.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + qq.Split(',')[0] + qq.Split(',')[1] + "</a></li>");
                }

                sb.AppendLine("</ul>");
                sb.AppendLine("<h2>商务合作</h2>");
                sb.AppendLine("<ul>");
                string[] kfqq = web.Kfqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string qq in kfqq)
                {
                    sb.AppendLine("<li class=\"odd\"><a href=\"tencent://message/?uin=" + qq.Split(',')[1] + "&amp;Menu=yes\" title=\"" + qq.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + qq.Split(',')[0] + qq.Split(',')[1] + "</a></li>");
                }
                sb.AppendLine("</ul>");

                sb.AppendLine("<h2>服务热线</h2>");
                sb.AppendLine("<ul>");
                sb.AppendLine("<li class=odd>" + web.Phone + "<img src=\"/template/default/style/tel.gif\"></li></ul></div>");
                sb.AppendLine("<div class=b></div>");

                Response.Write(sb);
            }

            // Any non-empty logo value triggers this block. Unlike the panel above, there is no
            // fallback to site record 1 when the host matches nothing.
            if (OKXRRequest.GetString("logo") != "")
            {


                AdUnion.Web.WebInfo info = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
                Response.Write(info.LogoPath);
            }

            if (OKXRRequest.GetString("isEditUserInfo") != "")
            {
                // Returns before any database work, so anonymous callers get only NoLogin from
                // this block.
                if (Session["UserId"] == null)
                {
                    Response.Write("NoLogin");
                    return;
                }
                // Only the exact string "true" maps to 1, and any other non-empty value maps to 0,
                // so CPADrate is only ever written as 0 or 1. Mir3List reads this column to tick
                // its show checkbox.
                int isEditUserInfo = OKXRRequest.GetString("isEditUserInfo") == "true" ? 1 : 0;
                UserInfo userInfo = UserFactory.GetUserInfoById((int)Session["UserId"]);

                string strSql = "update ADUser set CPADrate = @CPADrate where ID = @ID";


                // Both branches run the same parameterized update and differ only in the
                // confirmation message written back.
                if (isEditUserInfo == 1)
                {
                    SqlParameter[] parameters =
				    {
						    Database.MakeInParam("@CPADrate", SqlDbType.Int, 4,isEditUserInfo),
                            Database.MakeInParam("@ID", SqlDbType.Int, 4, userInfo.ID)
				    };
                    Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
                    Response.Write("显示到支付页面!");
                }
                else
                {
                    SqlParameter[] parameters =
				    {
						    Database.MakeInParam("@CPADrate", SqlDbType.Int, 4,isEditUserInfo),
                            Database.MakeInParam("@ID", SqlDbType.Int, 4, userInfo.ID)
				    };
                    Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
                    Response.Write("停止显示到支付页面!");
                }


            }
        }
    }
}

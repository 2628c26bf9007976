/*
 * Two-step password reset tied together by session state. A GET with ID and key looks up the
 * PWDLOG row by id and token; if its status is 1, the page stores uid and log id in the session
 * and renders the form through HtmlPassWord. A POST with matching fields stores the MD5 of the new
 * password in ADUSER, marks the log row with status 2, clears the session and redirects.
 */
namespace WebPay
{
    using OKXR.Common;
    using OKXR.Utils;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class Pwd : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (OKXRRequest.IsPost())
            {
                // Without pwduid from an earlier valid GET, a POST does nothing.
                if (base.Session["pwduid"] != null)
                {
                    // If either form field is missing, its ToString call throws.
                    if (base.Request.Form["txtpwd"].ToString().Equals(base.Request.Form["txtpwd2"].ToString()))
                    {
                        Database.ExecuteNonQuery(CommandType.Text, "UPDATE ADUSER SET PASSWORD='" + OKXR.Common.Utils.MD5(base.Request.Form["txtpwd2"].ToString()) + "' WHERE ID=" + base.Session["pwduid"]);
                        // Status 2 retires the link, because the GET branch only proceeds on
                        // status 1.
                        Database.ExecuteNonQuery(CommandType.Text, "UPDATE PWDLOG SET status=2 WHERE ID=" + base.Session["pwdid"]);
                        // Clearing the session drops pwduid, so the same form cannot be posted
                        // again.
                        base.Session.Clear();
                        MessageObject.ShowRedirect("重设密码成功", "/default.aspx");
                    }
                    else
                    {
                        MessageObject.Show("2次密码输入错误!");
                    }
                }
            }
            else
            {
                int id = OKXRRequest.GetInt("ID", 0);
                if (id > 0)
                {
                    try
                    {
                        // When no row matches, Rows[0] throws and the catch shows the same
                        // expired-link message as a status other than 1.
                        DataTable table = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PWDLOG WHERE ID =" + id + " AND token=@token", Database.MakeInParam("@token", SqlDbType.VarChar, 50, OKXRRequest.GetString("key"))).Tables[0];
                        if ((int)table.Rows[0]["status"] == 1)
                        {
                            base.Session["pwduid"] = (int)table.Rows[0]["uid"];
                            base.Session["pwdid"] = id;
                            new WebPay.App_Code.HtmlPassWord().LoadTemplate();
                        }
                        else
                        {
                            MessageObject.ShowRedirect("链接已失效!", "/default.aspx");
                        }
                    }
                    catch
                    {
                        MessageObject.ShowRedirect("链接已失效!", "/default.aspx");
                    }
                }
            }
        }
    }
}

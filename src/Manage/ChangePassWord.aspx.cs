/*
 * Lets an admin change their own password, after the license check and a chkAdmin call with levels
 * 0 and 1. On postback it MD5-hashes the old and new entries and reads the stored hash for the
 * session's Aid. It updates the row only when the old hash matches the stored one and differs from
 * the new one. Label1 reports the outcome.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using OKXR.Common;

namespace WebPay.Manage
{
    public partial class ChangePassWord : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                AdUnion.Web.Admin.chkAdmin(new int[] { 0, 1 });

                // Session["Aid"] has to hold an integer here; a missing value throws before any
                // postback work is done.
                int aid = int.Parse(Session["Aid"].ToString());
                if (IsPostBack)
                {
                    string oldpassword = Utils.MD5(OKXRRequest.GetString("old_password"));
                    string newspassword = Utils.MD5(OKXRRequest.GetString("pas"));
                    // The stored value is compared as text, so it has to be in exactly the form
                    // Utils.MD5 produces for the match to succeed.
                    string dbpassword = Database.ExecuteScalarToStr(CommandType.Text, "SELECT [Password] FROM [Admin] WHERE ID=" + aid);
                    // When the new password hashes the same as the old one, nothing is updated and
                    // Label1 keeps its previous text.
                    if (oldpassword != newspassword)
                    {
                        if (oldpassword == dbpassword)
                        {
                            string strsql = "UPDATE [Admin] SET [Password]=@Password WHERE ID=@ID";
                            SqlParameter[] parameters ={
                                                           Database.MakeInParam("@Password", SqlDbType.VarChar, 100, newspassword),
                                                           Database.MakeInParam("@ID", SqlDbType.Int, 4, aid) };
                            // Any affected row counts as success; zero rows gives the retry
                            // message.
                            if (Database.ExecuteNonQuery(CommandType.Text, strsql, parameters) > 0)
                            {
                                Label1.Text = "修改成功！";
                            }
                            else
                            {
                                Label1.Text = "修改失败！请重试。";
                            }
                        }
                        else
                        {
                            Label1.Text = "旧密码输入错误！请重试。";
                        }
                    }
                }
            }
        }
    }
}

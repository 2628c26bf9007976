/*
 * Checks a back-office log-in against the Admin table and, on a match, records the admin's id,
 * level and name in Session, then sends the browser to Default.aspx. Only rows with Status 0 can
 * log in.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using OKXR.Common;

namespace WebPay.Manage
{
    /// <summary>The back-office log-in: an Admin row (MD5 password, Status 0) opens the frames.</summary>
    public class Login : System.Web.UI.Page
    {
        protected TextBox UserNameBox;
        protected TextBox PassWordBox;
        protected Label Label1;

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The user name is trimmed, but the password is hashed exactly as typed, so leading or
            // trailing spaces give a different hash.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM [Admin] WHERE UserName=@UserName AND Password=@Password AND Status=0",
                Database.MakeInParam("@UserName", SqlDbType.NVarChar, 255, UserNameBox.Text.Trim()),
                Database.MakeInParam("@Password", SqlDbType.NVarChar, 255, Utils.MD5(PassWordBox.Text))).Tables[0];
            if (dt.Rows.Count == 0)
            {
                Label1.Text = "用户名或密码错误！";
                return;
            }
            // Admin.chkAdmin reads the Aid and Level keys set here.
            Session["Aid"] = (int)dt.Rows[0]["ID"];
            Session["Level"] = (int)dt.Rows[0]["Level"];
            Session["manageusername"] = dt.Rows[0]["UserName"].ToString();
            Response.Redirect("Default.aspx");
        }
    }
}

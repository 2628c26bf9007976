/*
 * Handles user login in two ways. On the first load it tries to sign in again from saved cookies.
 * On the login button it checks the typed name and password. Both paths call UserFactory.Login
 * with an MD5 hash of the password, store the user's ID, status and last login IP and time in
 * Session, and then redirect to User/MirDivisionManage.aspx with an ip value. The button path
 * writes the cookies only when the remember box is checked.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

using OKXR.Common;

using System.Drawing;using System.Drawing.Imaging;using System.IO;

namespace WebPay
{
    public partial class Config : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox tbName;
        protected TextBox tbPassword;
        protected CustomValidator rfvPassword;
        protected CheckBox cbok;
        protected ImageButton btnLogin;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                {
                    // Both saved cookies must be non-empty. The pawd cookie already holds the MD5
                    // hash, so it goes to Login as it is, without hashing it again.
                    if (Utils.GetCookie("userName") != "" && Utils.GetCookie("pawd") != "")
                    {
                        UserInfo mud = UserFactory.Login(Utils.GetCookie("userName"), Utils.GetCookie("pawd"));
                        // A wrong password, or an account not approved or locked, logs nobody in (as btnLogin_Click).
                        if (mud.ID > 0 && mud.Status == (int)UserStatusEnum.Enable)
                        {
                            Session["UserId"] = mud.ID;
                            Session["UserStatus"] = mud.Status;
                            Session["LIP"] =mud.LastLoginIp;
                            Session["LTime"] = mud.LastLoginTime;
                            Response.Redirect("User/MirDivisionManage.aspx?ip=" + SafeCookie.GetCookie("cip"));
                        }
                    }
                }
        }

        protected void btnLogin_Click(object sender, ImageClickEventArgs e)
        {
            

            string name = tbName.Text.Trim();
            string password = tbPassword.Text.Trim();
            
            // Login receives the MD5 of the trimmed password, the same form that is written to the
            // pawd cookie below.
            UserInfo mud = UserFactory.Login(name, Utils.MD5(password));
            // An ID of zero or less means no account matched, and the else branch reports a wrong
            // name or password.
            if (mud.ID > 0)
            {
                // Locked and unapproved accounts get an alert script followed by Response.End, so
                // no session values are set for them. Any other status is let in.
                if (mud.Status == (int)UserStatusEnum.Disable)
                {
                    Response.Write("<script>alert('对不起！您的帐户已被锁定，请与管理员联系。');window.location='/Default.aspx';</script>");
                    Response.End();
                }
                else if (mud.Status == (int)UserStatusEnum.ToExamine)
                {
                    Response.Write("<script>alert('对不起！您的帐户未通过审核，请与管理员或者客服联系。');history.go(-1);</script>");
                    Response.End();
                }
                else
                {
                    // The ip query value is carried on to the redirect target and, when the user
                    // asks to be remembered, stored in the cip cookie.
                    string ip = OKXRRequest.GetString("ip");
                    if (cbok.Checked)
                    {
                        Utils.WriteCookie("username", name);
                        Utils.WriteCookie("pawd", Utils.MD5(password));
                        Utils.WriteCookie("cip", ip);
                        
                    }
                    Session["UserId"] = mud.ID;
                    Session["UserStatus"] = mud.Status;
                    Session["LIP"] = mud.LastLoginIp;
                    Session["LTime"] = mud.LastLoginTime;
                    // Response.Redirect ends the request here, so nothing after it runs.
                    Response.Redirect("User/MirDivisionManage.aspx?ip=" + ip);
                    
                }

            }
            else
            {
                Response.Write("<script>alert('用户名或密码错误！请重试。');window.location='Default.aspx';</script>");
                Response.End();
            } 
        }
    }
}

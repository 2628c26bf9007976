/*
 * Handles the posted login form, and a plain GET does nothing here. The posted CCode, upper-cased,
 * must equal the CCode held in session. That session value is removed as soon as it matches,
 * before the password is checked, so one code cannot be used for a second attempt. The password is
 * MD5-hashed before UserFactory.Login is called. A user with Status 2 is refused; any other
 * matched user has their ID, status, group and last login IP and time stored in session and is
 * redirected to Default.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using OKXR.Common;


namespace WebPay.Pman
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (OKXRRequest.IsPost())
            {
                // A missing session code and a wrong code get separate alerts. Only the input is
                // upper-cased, so a match needs the stored code to be upper-case already.
                if (Session["CCode"] == null)
                {
                    Response.Write("<script>alert('验证码已失效！');window.location='Login.aspx';</script>");
                }
                else if (OKXRRequest.GetString("CCode").ToUpper() != Session["CCode"].ToString())
                {
                    Response.Write("<script>alert('验证码错误！');window.location='Login.aspx';</script>");
                }
                else
                {
                    Session.Remove("CCode");
                    string username = OKXRRequest.GetString("UserNameBox");
                    string pass = OKXR.Common.Utils.MD5(OKXRRequest.GetString("pas"));
                    UserInfo userInfo = UserFactory.Login(username, pass);
                    // An ID above zero means the lookup matched; for a locked account,
                    // Response.End stops the page after the alert, so no session keys are written.
                    if (userInfo.ID > 0)
                    {
                        if (userInfo.Status == 2)
                        {
                            Response.Write("<script>alert('对不起！您的帐户已被锁定，请与管理员联系。');window.location='Login.aspx';</script>");
                            Response.End();
                        }
                        else
                        {
                            Session["UserId"] = userInfo.ID;
                            Session["UserStatus"] = userInfo.Status;
                            Session["group"] = userInfo.U_Group;
                            Session["LIP"] = userInfo.LastLoginIp;
                            Session["LTime"] = userInfo.LastLoginTime;
                            Response.Redirect("Default.aspx");
                        }
                    }
                    else
                    {
                        // Any lookup that does not return a positive ID shows the same alert, so
                        // the message does not say whether the user name or the password was
                        // wrong.
                        Response.Write("<script>alert('用户名或密码错误！请重试。');window.location='Login.aspx';</script>");
                        Response.End();
                    }
                }
            }
        }
    }
}

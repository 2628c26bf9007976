/*
 * Handles a posted login. It checks the username and the MD5 of the password through
 * UserFactory.Login. Locked (status 2) and unapproved (status 0) accounts are turned away with an
 * alert. Otherwise it writes a user name cookie and session values, then redirects. A GET does
 * nothing here, leaving the page markup to render.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;
using WebPay.App_Code;
    

namespace WebPay.User
{
	public class Login : System.Web.UI.Page
	{
		protected HtmlForm form1;

		protected void Page_Load(object sender, EventArgs e)
		{	
			if (OKXRRequest.IsPost())
            {
				// The password is hashed before the lookup, so the MD5 value is what is compared.
				UserInfo userinfo = UserFactory.Login(OKXRRequest.GetString("username"),Utils.MD5(OKXRRequest.GetString("password")));
				// An ID of 0 or less means no matching user.
				if(userinfo.ID>0)
                {
					if(userinfo.Status==2)
                    {
						Response.Write("<script>alert('对不起！您的帐户已被锁定，请与管理员联系。');window.location='/Default.aspx';</script>");
						// Response.End stops the request after the alert script, so no session is
						// written.
						Response.End();
                    }
                    else
                    {
                        if (userinfo.Status == 0)
                        {
                            Response.Write("<script>alert('对不起！您的帐户未通过审核，请与管理员或者客服联系。');history.go(-1);</script>");
                            Response.End();
                        }
                        else
                        {
							WebInfo huoinfo = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
							if (huoinfo.ID != 1)
							{
								if (huoinfo.ID>1)
								{
									string useridstr = "select P_Id from PromotionUser where PID=" + huoinfo.ID + " and RegId=" + userinfo.ID + "";

									Database.ExecuteScalar(CommandType.Text, useridstr);
								}
							}

                            //写cookie 
                            Utils.WriteCookie("username", userinfo.UserName,525600);

                            // The session holds the user ID plus the status, last login IP and
                            // last login time taken from the record at login.
                            Session.Add("UserId", userinfo.ID);
                            //写入用户状态
                            Session.Add("UserStatus", userinfo.Status);
                            //写入用户登录IP
                            Session.Add("LIP", userinfo.LastLoginIp);
                            //写入用户最后登录时间
                            Session.Add("LTime", userinfo.LastLoginTime);
							// The posted url is followed only when it is a site-relative path. It
							// must start with "/" but not "//" or "/\", which browsers read as
							// another host. So "/User/Pay.aspx" is followed, while "//host" goes
							// to /User/Default.aspx.
							if (OKXRRequest.GetString("url").StartsWith("/") && !OKXRRequest.GetString("url").StartsWith("//") && !OKXRRequest.GetString("url").StartsWith("/\\"))
							{
								Response.Redirect(OKXRRequest.GetString("url"));
							}
							else
							{
								Response.Redirect("/User/Default.aspx");
							}
                        }
                    }
                }
                else
                {
					// An unknown user and a wrong password get the same message.
					Response.Write("<script>alert('用户名或密码错误！请重试。');window.location='/';</script>");
					Response.End();
                }
            }
		}
	}
}

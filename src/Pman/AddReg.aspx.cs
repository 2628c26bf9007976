/*
 * Proxy-side registration page: a posted form creates a merchant account and links it to the
 * current page user in PromotionUser. The posted CCode must match Session["CCode"], which is
 * removed after a match, so each code serves one registration. A plain GET does nothing.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common ;
using OKXR.Utils;

namespace WebPay.Pman
{
	public partial class AddReg : AdUnion.Web.PUserBasepage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
            if (OKXRRequest.IsPost())//是否提交表单
			{

				if (Request["pid"] != null)
				{
					// pid and aid are kept in session before the code check, so they are stored
					// even when the check fails.
					Session["pid"] = Request["pid"];
				}
				if (Request["aid"] != null)
				{
					Session["aid"] = Request["aid"];
				}
				if (this.Session["CCode"] == null)
				{
					Response.Write("<script>alert('验证码失效！');</script>");
					return;
				}
				else if (this.Request.Form["CCode"].Trim() != this.Session["CCode"].ToString())
				{
					Response.Write("<script>alert('验证码错误！');</script>");
					return;
				}
				// Once the code is removed, resubmitting the same form finds no session code and
				// gets the expiry alert.
				this.Session.Remove("CCode");

                UserInfo info = new UserInfo();
                info.UserName = OKXRRequest.GetString("user");
                info.Password = OKXR.Common.Utils.MD5(OKXRRequest.GetString("psw"));
                info.Email = OKXRRequest.GetString("email");
                info.QQ = OKXRRequest.GetString("qq");
                info.Tel = OKXRRequest.GetString("tel");
                info.PayeeName = OKXRRequest.GetString("bankname");
                info.Account = OKXRRequest.GetString("bankacc");
                info.PayeeBank = OKXRRequest.GetString("slbankname");
                info.Status = 0;
                info.LastLoginIp = OKXRRequest.GetIP();
                info.LastLoginTime = System.DateTime.Now;
                info.RegTime = System.DateTime.Now;
                info.WebUrl = OKXRRequest.GetString("txtwebrul");
                info.CPADrate = 0;
                info.CPSDrate = 0;
                info.Agent_Id = 0;
                // AddUser's result is taken as the new user's ID. Zero or less counts as failure,
                // and no link is created.
                int userid = UserFactory.AddUser(info);
				if (userid > 0)
				{
					PromotionUserInfo puinfo = new PromotionUserInfo();
					// The page's UserId from PUserBasepage becomes the PID, the parent side of the
					// link.
					puinfo.PID = UserId;
					puinfo.Prices = decimal.Parse("0.5");
					puinfo.RegId = userid;
					puinfo.P_Time = System.DateTime.Now;
					puinfo.P_Status = 1;
					AdUnion.Web.PromotionUserFactory.Add_PU(puinfo);
                    Response.Write("<script language=\"JavaScript\" type=\"text/javascript\">alert('添加下属商户成功！');location.href='UserList.aspx';</script>");
				}
				else
				{
                    Response.Write("<script language=\"JavaScript\" type=\"text/javascript\">alert('添加下属商户失败！请重试。');</script>");
                }
			}
		}
	}
}

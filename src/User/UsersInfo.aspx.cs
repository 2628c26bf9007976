/*
 * Loads the signed-in user's record into _userinfo on each request so the page markup can show its
 * fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using OKXR.Common;
namespace WebPay.User
{
	public class UsersInfo : UserBasePage
	{
		protected UserInfo _userinfo;
		protected void Page_Load(object sender, EventArgs e)
		{
			_userinfo = UserFactory.GetUserInfoById(UserId);
		}
	}
}

/*
 * Loads the current user's record from UserFactory on every request into _userinfo, a protected
 * field the page markup can read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
namespace WebPay.Pman
{
	public partial class UsersInfo : AdUnion.Web.PUserBasepage
	{
		protected AdUnion.Web.UserInfo _userinfo;
		protected void Page_Load(object sender, EventArgs e)
		{
			_userinfo = AdUnion.Web.UserFactory.GetUserInfoById(UserId);
		}
	}
}

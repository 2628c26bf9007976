/*
 * Admin page that creates a batch of merchant accounts that all share one password hash, then
 * sends the browser to the user list. Page_Load limits access through Admin.chkAdmin.
 * btnSave_Click builds one UserInfo per requested count, with fixed contact and payee details, and
 * passes each one to UserFactory.AddUser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay.Manage.User
{
	public partial class Add : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Admin.chkAdmin(new int[] { 0 });
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			string username = txtUserName.Text.Trim();
			// The password is hashed once, and that same hash is stored for every account in the
			// batch.
			string userpwd = OKXR.Common.Utils.MD5(txtUserPwd.Text.Trim());
			// int.Parse throws on a blank or non-numeric count. A count of 0 or less skips the
			// loop but still writes the success alert. Names are the base name plus 1..N, so
			// "shop" with 3 gives shop1, shop2 and shop3.
			int userCount = int.Parse(txtUserCount.Text.Trim());
			for(int i=1;i<=userCount;i++)
			{
                UserInfo info = new UserInfo();
                info.UserName = username+i.ToString();
                info.Password = userpwd;
                info.Email = "zzz@mail.example";
                info.QQ = "66666";
                info.Tel = "13000000000";
                info.PayeeName = "李子";
                info.Account = "4625585545885222";
                info.PayeeBank = "工商银行";
                info.Status = 0;
                info.LastLoginIp = "127.0.0.1";
                info.LastLoginTime = System.DateTime.Now;
                info.RegTime = System.DateTime.Now;
                info.WebUrl = "http://www.demo-site.example";
                info.CPADrate = 0;
                info.CPSDrate = 0;
                info.Agent_Id = 0;
                UserFactory.AddUser(info);
			}
			Response.Write("<script language=\"JavaScript\" type=\"text/javascript\">alert('添加商户成功！');location.href='UserList.aspx';</script>");
		}
	}
}

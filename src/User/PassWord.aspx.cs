/*
 * Changes the logged-in user's password on a POST. The MD5 of the old password must equal the
 * stored hash, and the new password must be non-empty and differ from the old one before its MD5
 * replaces the stored value. Label1 reports the outcome, and a new password that is rejected
 * leaves Label1 unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User
{
    public class PassWord : UserBasePage
    {
        protected HtmlForm form1;
        protected Label Label1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (OKXRRequest.IsPost())
            {
                string oldpwd = OKXRRequest.GetString("old_password");
                string newpwd = OKXRRequest.GetString("pas");

                // An empty new password, or one equal to the old one, is ignored without any
                // message.
                if (oldpwd != newpwd && newpwd != "")
                {
                    UserInfo ui = UserFactory.GetUserInfoById(UserId);
                    // Compared as MD5 hashes, the same form in which the new password is stored
                    // below.
                    if (Utils.MD5(oldpwd) == ui.Password)
                    {
                        ui.Password = Utils.MD5(newpwd);
                        if (UserFactory.UpdateUserInfo(ui))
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

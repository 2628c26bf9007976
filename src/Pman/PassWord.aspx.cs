/*
 * Changes the logged-in user's password on a POST. The new value in pas must be non-empty and
 * differ from old_password, and the MD5 of old_password must match the stored hash. Only then is
 * the MD5 of the new value saved, and Label1 reports the outcome. An empty or unchanged new value
 * sets no message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.Pman
{
    public partial class PassWord : UserBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (OKXRRequest.IsPost())
            {
                string old = OKXRRequest.GetString("old_password");
                string pws = OKXRRequest.GetString("pas");
                if (old != pws && pws != "")
                {
                    AdUnion.Web.UserInfo piu = AdUnion.Web.UserFactory.GetUserInfoById(this.UserId);
                    if (Utils.MD5(old) == piu.Password)
                    {
                        piu.Password = Utils.MD5(pws);
                        if (AdUnion.Web.UserFactory.UpdateUserInfo(piu))
                        {
                            Label1.Text = "修改成功！";
                        }
                        else { Label1.Text = "修改失败！请重试。"; }
                    }
                    else { Label1.Text = "旧密码输入错误！请重试。"; }
                }
            } 
        }
    }
}

/*
 * Builds the registration link shown to the current user: the Domain of the web info looked up by
 * UserId, then /User/reg.aspx with pid set to that same UserId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using AdUnion.Web;

namespace WebPay.Pman
{
    public class Pro_regcode : PUserBasepage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected string code = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            code = WebInfoFactory.GetWebInfoById(UserId).Domain + "/User/reg.aspx?pid=" + UserId.ToString();
        }
    }
}

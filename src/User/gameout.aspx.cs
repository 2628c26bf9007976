/*
 * Signs out by overwriting the pawd cookie with an empty value and then redirecting to
 * config.aspx; this runs on every request to the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace WebPay.User
{
    public partial class gmout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            OKXR.Common.Utils.WriteCookie("pawd", "");
            Response.Redirect("~/config.aspx");
        }
    }
}

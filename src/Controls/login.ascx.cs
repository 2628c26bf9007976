/*
 * User control that reads the "username" cookie through Utils.GetCookie when the control object is
 * built, so its markup can show it; Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
namespace WebPay.Controls
{
    public class LoginControl : System.Web.UI.UserControl
    {
        protected string username = Utils.GetCookie("username");
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

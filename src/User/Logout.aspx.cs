/*
 * Logs the user out by clearing every session value, then sends a script that loads /default.aspx
 * in the parent window so an enclosing frame leaves too.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
namespace WebPay.User
{
    public class Logout : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Session.Clear();
            Response.Write(" <script> parent.window.location.href= '/default.aspx ' </script> ");
        }
    }
}

/*
 * Clears the Aid and Level session values and redirects to Login.aspx.
 */
using System;

namespace WebPay.Manage
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["Aid"] = null;
            Session["Level"] = null;
            Response.Redirect("Login.aspx");
        }
    }
}

/*
 * Code-behind for the Left page, whose load handler does nothing.
 */
using System;
using System.Web;

namespace WebPay.User
{
    public partial class Left : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Code-behind with no server-side logic; Page_Load is empty.
 */
namespace WebPay.User
{
    using System;
    using System.Web.UI;

    public class Down : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

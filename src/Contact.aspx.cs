/*
 * Code-behind whose load handler does nothing.
 */
using System;
using System.Web;

namespace WebPay
{
    public class Contact : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}

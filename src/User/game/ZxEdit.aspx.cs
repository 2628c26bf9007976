/*
 * Page with one form and an empty load handler, so its output comes from the markup alone.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace WebPay.User.game
{
    public class ZxEdit : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Management navigation page whose only server-side work is the Admin.chkAdmin check on each load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class Left : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0, 2, 1);
        }
    }
}

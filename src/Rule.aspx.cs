using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebPay
{
    public class Rule : System.Web.UI.Page
    {
        protected HtmlForm form2;
        /// <summary>
        /// Nothing runs on load; the page is rendered from its markup alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

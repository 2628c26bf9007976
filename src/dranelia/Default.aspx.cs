/*
 * Renders the page entirely through Htmleydefault.LoadTemplate on every request, with no postback
 * handling of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebPay.App_Code;
using OKXR.Common;

namespace WebPay.dranelia
{
    public class Default : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            new WebPay.App_Code.Htmleydefault().LoadTemplate();            
        }
    }
}

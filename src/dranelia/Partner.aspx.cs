/*
 * Page_Load creates an Htmleypartner and calls its LoadTemplate with no postback check, so every
 * request, postbacks included, runs it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebPay.App_Code;
using AdUnion.Web;

namespace WebPay.dranelia
{
    public class Partner : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Htmleypartner partner = new Htmleypartner();
            partner.LoadTemplate();
        }
}
}

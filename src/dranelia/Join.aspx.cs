/*
 * Each load of the page, postback or not, calls LoadTemplate on a new Htmleyjoin; the page itself
 * holds only its form field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OKXR.Common;
using AdUnion.Web;
using WebPay.App_Code;
using WebPay.Controls;

namespace WebPay.dranelia
{
    public class Join : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            new Htmleyjoin().LoadTemplate();
        }
    }
}

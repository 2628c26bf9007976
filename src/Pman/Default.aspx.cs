/*
 * Page code for the PUserBasepage area with an empty Page_Load. It only exposes a welcome text and
 * the PmanIndex.aspx start URL as fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;

namespace WebPay.Pman
{
    public partial class Default : AdUnion.Web.PUserBasepage
    {
        protected string welcome = "";
        protected string url = "PmanIndex.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

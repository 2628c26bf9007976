/*
 * Renders the issue page by building an HtmlIssue and handing all output to its LoadTemplate.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using WebPay.App_Code;

using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay
{
    public class Issue : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            new HtmlIssue("d").LoadTemplate();
        }
    }
}

/*
 * Code-behind for the Join page; its load handler is empty, so the page does no server-side work
 * when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using OKXR.Common;
using OKXR.Utils;
using AdUnion.Web;

using WebPay.App_Code;

namespace WebPay
{
    /// <summary>
    /// Join 的摘要说明。
    /// </summary>
    public class Join : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}

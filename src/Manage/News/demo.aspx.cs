/*
 * Code-behind for a demo page that declares a label, form, text area and button; its load handler
 * is empty, and the class defines no handlers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OKXR.Common;

namespace WebPay.Manage.News
{
    /// <summary>
    /// demo 的摘要说明。
    /// </summary>
    public class demo : System.Web.UI.Page
    {
        protected Label Label1;
        protected HtmlForm form1;
        protected HtmlTextArea content1;
        protected Button Button1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}

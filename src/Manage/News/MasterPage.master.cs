/*
 * Master page holding a form and one content placeholder. Its load handler is empty, so the pages
 * that use it supply all content.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebPay.Manage.News
{
    public class MasterPage : System.Web.UI.MasterPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {            
        }        
    }
}

/*
 * On every load, the page hands its whole output to a new Htmleyagent through LoadTemplate.
 */
using System;
using System.Web;
using System.Web.UI;
using WebPay.App_Code;
namespace WebPay.dranelia
{
    public class Agent : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            
            new Htmleyagent().LoadTemplate();
        }
    }
}

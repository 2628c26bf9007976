/*
 * Builds the eyjoin page from the site's current template folder. The constructor loads the page
 * body, and LoadTemplate splices in the shared header and footer, runs the base-class tag passes
 * and writes the result to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Utils;

namespace WebPay.App_Code
{
    public class Htmleyjoin : BaseHtml
    {
        public Htmleyjoin()
        { 
        PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\eyjoin.html");
        }
        public void LoadTemplate()
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html")); 
            // Header and footer are spliced into PageStr before the base-class tag passes run over
            // it.
            base.BindTag();
            base.SingepageTag();
            System.Web.HttpContext.Current.Response.Write(PageStr);
        
        }
    }
}

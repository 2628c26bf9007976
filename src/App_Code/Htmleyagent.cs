/*
 * Renders the eyagent page: the constructor reads eyagent.html for the current site, and
 * LoadTemplate inserts the header and footer, applies the shared tag passes and writes the page
 * out.
 */
using System;
using System.Web;
using OKXR.Utils;

namespace WebPay.App_Code
{
    public class Htmleyagent : BaseHtml
    {
        public Htmleyagent()
        {
            PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\eyagent.html");
        }
        public void LoadTemplate()
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));

            BindTag();
            SingepageTag();
            HttpContext.Current.Response.Write(PageStr);
        }


    }
}

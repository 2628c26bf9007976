/*
 * Builds the partner page from the active template's eypartner.html, splices in that template's
 * shared header and footer files, runs the base tag passes, and writes the finished markup to the
 * current response.
 */
using System;
using OKXR.Utils;

namespace WebPay.App_Code
{
    public class Htmleypartner : BaseHtml
    {
        public Htmleypartner()
        {
            PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\eypartner.html");
        }

        public void LoadTemplate()
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));
            // These calls run after the header and footer are inserted, so tags inside those
            // fragments are already part of PageStr.
            BindTag();
            SingepageTag();
            System.Web.HttpContext.Current.Response.Write(PageStr);
        }
    }
}

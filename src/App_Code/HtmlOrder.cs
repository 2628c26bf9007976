/*
 * Renders the order page from the site's order.html template, optionally inserting caller-supplied
 * table markup, then applies BindTag and SingepageTag and writes the page to the response.
 */
using System;
using System.Web;
using OKXR.Utils;
using OKXR.Common;

namespace WebPay.App_Code
{
    public class HtmlOrder : BaseHtml
    {
        /// <summary>
        /// This constructor leaves PageStr empty, so a later LoadTemplate call writes an empty
        /// page.
        /// </summary>
        public HtmlOrder()
        {

        }
        public HtmlOrder(String path)
        {
            PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\order.html");
        }

        public void LoadTemplate()
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));
            // With no table, the placeholder is replaced by an empty string so the raw tag never
            // reaches the browser.
            PageStr = PageStr.Replace("{$table$}", "");

            BindTag();
            SingepageTag();
            HttpContext.Current.Response.Write(PageStr);
        }
        public void LoadTemplate(String table)
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));
            PageStr = PageStr.Replace("{$table$}", table);

            BindTag();
            SingepageTag();
            HttpContext.Current.Response.Write(PageStr);
        }

    }
}

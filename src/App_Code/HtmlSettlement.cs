/*
 * Renders the settlement page from the current site's template folder. The path constructor reads
 * Settlement.html for base.webinfo.TemplateId into PageStr. A LoadTemplate overload then splices
 * in that folder's header and footer files, lets BindTag fill the remaining tags, and writes the
 * finished page to the current response.
 */
namespace WebPay.App_Code
{
    using OKXR.Utils;
    using System;
    using System.Web;

    public class HtmlSettlement : BaseHtml
    {
        public HtmlSettlement()
        {
        }

        /// <summary>
        /// The path argument is not used; the file location comes only from the template id. The
        /// parameterless constructor does not load this file.
        /// </summary>
        public HtmlSettlement(string path)
        {
            base.PageStr = FileHelp.ReadFile(@"Template\" + base.webinfo.TemplateId + @"\Settlement.html");
        }

        public void LoadTemplate()
        {
            base.PageStr = base.PageStr.Replace("{$header$}", FileHelp.ReadFile(@"Template\" + base.webinfo.TemplateId + @"\header.html"));
            base.PageStr = base.PageStr.Replace("{$footer$}", FileHelp.ReadFile(@"Template\" + base.webinfo.TemplateId + @"\footer.html"));
            this.BindTag();
            HttpContext.Current.Response.Write(base.PageStr);
        }

        /// <summary>
        /// Same steps as LoadTemplate(), but also puts js into the "{$_js $}" placeholder (spelled
        /// with the space) and runs SingepageTag after BindTag.
        /// </summary>
        public void LoadTemplate(string js)
        {
            base.PageStr = base.PageStr.Replace("{$header$}", FileHelp.ReadFile(@"Template\" + base.webinfo.TemplateId + @"\header.html"));
            base.PageStr = base.PageStr.Replace("{$_js $}", js);
            base.PageStr = base.PageStr.Replace("{$footer$}", FileHelp.ReadFile(@"Template\" + base.webinfo.TemplateId + @"\footer.html"));
            this.BindTag();
            base.SingepageTag();
            HttpContext.Current.Response.Write(base.PageStr);
        }
    }
}

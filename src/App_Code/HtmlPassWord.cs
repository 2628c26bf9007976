/*
 * Builds the password page from the site's template folder. The constructor loads pwd.html, and
 * LoadTemplate splices in the shared header.html and footer.html, runs the base-class tag passes
 * and writes the finished page to the response.
 */
using System;


using System.Web;


namespace WebPay.App_Code
{
    public class HtmlPassWord : BaseHtml
    {
        public HtmlPassWord()
        {
            this.PageStr = OKXR.Utils.FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\pwd.html");
        }
 
        public void LoadTemplate()
        {
            this.PageStr = this.PageStr.Replace("{$header$}",OKXR.Utils.FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));

            this.PageStr = this.PageStr.Replace("{$footer$}", OKXR.Utils.FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));

            BindTag();

            SingepageTag();

            HttpContext.Current.Response.Write(this.PageStr);
        }
 
    }
}

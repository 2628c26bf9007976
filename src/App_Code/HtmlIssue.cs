/*
 * Renders a page from the active template set. The path constructor loads Issue.html from the
 * folder named by webinfo.TemplateId. LoadTemplate then splices in the header and footer files,
 * runs BindTag and then SingepageTag, and writes PageStr to the current response.
 */
using System;
using System.Web;
using AdUnion.Web;
using OKXR.Utils;

namespace WebPay.App_Code
{
    public class HtmlIssue : BaseHtml
    {
        public HtmlIssue()
        {
            
        }

        public HtmlIssue(string path):base()
        {
            this.PageStr = FileHelp.ReadFile("Template\\" + this.webinfo.TemplateId + "\\Issue.html");
        }

        public void LoadTemplate()
        {
            this.PageStr = this.PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + this.webinfo.TemplateId + "\\header.html"));
            this.PageStr = this.PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + this.webinfo.TemplateId + "\\footer.html"));
            this.BindTag();
            this.SingepageTag();
            System.Web.HttpContext.Current.Response.Write(this.PageStr);
            
        }


    }
}

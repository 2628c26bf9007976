/*
 * Builds the registration page from the site's current template folder. The path constructor reads
 * reg.html, and LoadTemplate then splices in the shared header and footer and runs the base-class
 * tag passes. It stores the finished markup in the application cache under "Register" and writes
 * it to the response.
 */
using OKXR.Utils;
using System;
using System.Data.SqlClient;
using System.Web;
using  WebPay.App_Code;

namespace WebPay.App_Code
{
  public class HtmlRegister:BaseHtml
    {
        
        public HtmlRegister()
      {


      }
        
        public HtmlRegister(string path)
      {
          PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\reg.html");

      }
        public  void LoadTemplate()
        {
            myCache();

        }

        public void myCache()
        {

            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));
            BindTag();
            SingepageTag();
            //缓存
            HttpRuntime.Cache["Register"] = PageStr;
            HttpContext.Current.Response.Write(PageStr); 

        }
    }
}

/*
 * Both methods write an inline script into the current response, so they need a live HttpContext;
 * ShowRedirect alerts and then sends the browser to url.
 */
using System.Web;

namespace OKXR.Utils
{
    /// <summary>Script alerts written into the page.</summary>
    public class MessageObject
    {
        public static void Show(string msg)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + msg + "');</script>");
        }

        public static void ShowRedirect(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + msg + "');window.location.href='" + url + "';</script>");
        }
    }
}

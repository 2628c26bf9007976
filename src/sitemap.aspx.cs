/*
 * On every request, looks up the site record for the request's host through
 * WebInfoFactory.GetWebInfoBystring. It copies the record's domain, name and logo path into public
 * fields for the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;


namespace WebPay
{
    public partial class sitemap : System.Web.UI.Page
    {
        public string webname;
        public string weburl;
        public string weblogo;

        protected void Page_Load(object sender, EventArgs e)
        {
            WebInfo m_WebInfo = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            weburl = m_WebInfo.Domain;
            webname = m_WebInfo.Name;
            weblogo = m_WebInfo.LogoPath;
        }
    }
}

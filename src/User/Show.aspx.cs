/*
 * Renders one ad picture as a link to the configured site domain. The PCID query value is split on
 * '|'. The first part is the ad ID looked up through AdsPicFactory, the third part is a gid, and
 * the second part is a gmid. A url helper maps host labels to fixed addresses, and WebRoot gives
 * the current request's root address.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User
{
    public partial class Show : System.Web.UI.Page
    {
        protected HtmlGenericControl showPhoto;

        public string _url = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["PCID"] != null && Request.QueryString["PCID"] != "")
            {
                _url = OKXR.Payment.Configuration.GetConfig().SiteDomain;
                // A PCID with fewer than three parts or a non-numeric ID throws, and the empty
                // catch leaves showPhoto empty. An unknown ad ID also renders nothing.
                try
                {
                    string adsid = Request.QueryString["PCID"];
                    AdsPicInfo adinfo = AdsPicFactory.GetInfoADID(Int32.Parse(adsid.Split('|')[0]));
                    if (adinfo != null)
                    {
                        // A gid above zero is used in the link. Otherwise the HTML-encoded second
                        // part is used as gmid. For example, PCID 12|7|0 links to /?gmid=7, and
                        // 12|7|5 links to /?gid=5.
                        int gid = Int32.Parse(Request.QueryString["PCID"].Split('|')[2]);
                        if (gid > 0)
                            showPhoto.InnerHtml = "<a href='" + _url + "/?gid=" + gid + "' target='_blank'><img height='" + adinfo.SizeY + "' width='" + adinfo.SizeX + "' src='" + adinfo.AdsPicPath + "'  border='0'></a>";
                        else
                            showPhoto.InnerHtml = "<a href='" + _url + "/?gmid=" + HttpUtility.HtmlEncode(Request.QueryString["PCID"].Split('|')[1]) + "' target='_blank'><img height='" + adinfo.SizeY + "' width='" + adinfo.SizeX + "' src='" + adinfo.AdsPicPath + "'  border='0'></a>";
                    }
                }
                catch { }
            }
            
        }

        /// <summary>
        /// Maps a host label to a fixed address, and any label other than www or cnc gets the
        /// default.
        /// </summary>
        public string url(string title)
        {
            switch (title)
            {
                case "www":
                    return "http://pay.portal-a.example";
                case "cnc":
                    return "http://ucnc.portal-a.example";
                default:
                    return "portal-b.example";
            }
        }
        /// <summary>
        /// Gives the scheme, host and port of the current request. The value is cached in
        /// HttpContext.Items so it is built once per request, and the property throws when there is
        /// no current request.
        /// </summary>
        public static Uri WebRoot
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    throw new System.Net.WebException("The current HttpContext is null");
                }

                if (context.Items["absoluteurl"] == null)
                {
                    context.Items["absoluteurl"] = new Uri(context.Request.Url.GetLeftPart(UriPartial.Authority));
                }


                return context.Items["absoluteurl"] as Uri;

            }
        }
    }
}

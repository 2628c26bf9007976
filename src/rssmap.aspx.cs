/*
 * Exposes the domain, name and logo path of the WebInfo record matching the request host as public
 * fields for the page markup to write out.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay
{
	public class rssmap : System.Web.UI.Page
	{
		public string weburl;
		public string webname;
		public string weblogo;
		protected void Page_Load(object sender, EventArgs e)
		{
			WebInfo localWeb = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
			weburl = localWeb.Domain;
			webname = localWeb.Name;
			weblogo = localWeb.LogoPath;
		}
	}
}

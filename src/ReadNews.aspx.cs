/*
 * On the first request, renders a news article by passing the newsid query value to
 * HtmlNews.LoadTemplate. The value is 0 when missing or not a number.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using WebPay.App_Code;

namespace WebPay
{
    public class ReadNews : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int newsid = OKXRRequest.GetInt("newsid", 0);
                new HtmlNews().LoadTemplate(newsid);
            }
        }
    }
}

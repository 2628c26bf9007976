/*
 * Each load renders the index template through HtmlIndex. SettlementList supplies a list of dated
 * notice items.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using WebPay.App_Code;
using System.Data;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay
{
    public class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            new HtmlIndex("fds").LoadTemplate();

        }

        public string SettlementList()
        {
            string listStr = string.Empty;
            // Builds eleven items, one for each day offset from -10 to 0. Each item joins
            // OKXR.Common.Utils.GetDateTime(i) with the same fixed text.
            for (int i = -10; i <= 0; i++)
            {
                listStr = listStr + "<li><span style='font-size: 10pt'><a href='#' target='_blank'>" + OKXR.Common.Utils.GetDateTime(i) + "结算款已发送，请各位合作</a></span></li>";
            }
            return listStr;
        }
  

    }
}

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using OKXR.Payment;
using AdUnion.Web;

namespace WebPay.Pman
{
    public class KouList : PUserBasepage
    {
        protected HtmlForm form1;
        protected string TotalMoney = "0.00元";
        protected string TotalMoney2 = "0.00元";
        protected string TotalMoney3 = "0.00元";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request["action"] != null)
            {
                if (OKXRRequest.GetString("action") == "prokou")
                {
                    if (OKXRRequest.GetString("okxrorderid") != "")
                    {
                        PayMentKou.orderkou_pro(OKXRRequest.GetString("okxrorderid"));
                        Response.Redirect("CPSCount.aspx?status=2");
                    }
                }
                else if (OKXRRequest.GetString("action") == "prohuan" && OKXRRequest.GetString("okxrorderid") != "")
                {
                    PayMentKou.orderhuan_pro(OKXRRequest.GetString("okxrorderid"));
                    Response.Redirect("CPSCount.aspx?status=3");
                }
            }
        }
    }
}

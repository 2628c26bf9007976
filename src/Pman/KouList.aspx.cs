/*
 * Handles two order actions for a promoter. On a first request with action prokou or prohuan and a
 * non-empty okxrorderid, it calls PayMentKou.orderkou_pro or orderhuan_pro for that order. It then
 * redirects to CPSCount.aspx with status 2 or 3. The order call runs only when IsMine passes, but
 * the redirect happens either way.
 */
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
                // A prokou action with an empty order id does nothing, and the page renders
                // normally.
                if (OKXRRequest.GetString("action") == "prokou")
                {
                    if (OKXRRequest.GetString("okxrorderid") != "")
                    {
                        if (IsMine())
                            PayMentKou.orderkou_pro(OKXRRequest.GetString("okxrorderid"));
                        Response.Redirect("CPSCount.aspx?status=2");
                    }
                }
                else if (OKXRRequest.GetString("action") == "prohuan" && OKXRRequest.GetString("okxrorderid") != "")
                {
                    if (IsMine())
                        PayMentKou.orderhuan_pro(OKXRRequest.GetString("okxrorderid"));
                    Response.Redirect("CPSCount.aspx?status=3");
                }
            }
        }

        /// <summary>A link of this site's, for an order of one of his own merchants.</summary>
        bool IsMine()
        {
            // The referrer check runs first, and && skips the query when it fails. The count joins
            // the order's UserId to PromotionUser.RegId and requires PID to equal this page's
            // UserId. long.Parse throws on a non-numeric order id.
            return OKXRRequest.IsFromThisSite() && Convert.ToInt32(Database.ExecuteScalar(System.Data.CommandType.Text,
                "SELECT COUNT(*) FROM User_Pay_Order O INNER JOIN PromotionUser P ON P.RegId=O.UserId WHERE O.OkxrOrderId=@Id AND P.PID=@PID",
                Database.MakeInParam("@Id", System.Data.SqlDbType.BigInt, 8, long.Parse(OKXRRequest.GetString("okxrorderid"))),
                Database.MakeInParam("@PID", System.Data.SqlDbType.Int, 4, UserId))) > 0;
        }
    }
}

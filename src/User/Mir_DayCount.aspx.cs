/*
 * User report of daily spending over a date range, with each row's share of the period's gmmoney
 * drawn as a bar. databind checks both dates, loads the current user's rows, and sums gmmoney in a
 * first pass. A second pass totals money and gmmoney and writes an HTML Bili cell for the
 * repeater. It runs on the first GET with today's date and again on each Button1 click.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay.User
{
    public partial class Mir_DayCount : AdUnion.Web.UserBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                databind();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            databind();
        }

        private void databind()
        {
            decimal sumzongjine = 0;
            string bilinum = "";
            System.DateTime stime, etime;
            // If either date fails to parse, a message is shown and the previous binding stays on
            // the page.
            if (!System.DateTime.TryParse(this.StimeBox.Text.Trim(), out stime) || !System.DateTime.TryParse(this.EtimeBox.Text.Trim(), out etime))
            {
                OKXR.Utils.MessageObject.Show("请输入正确的日期！");
                return;
            }
            DataTable dt = AdUnion.Web.DayData.GetGMDayData(stime, etime, UserId);

            double szmoney = 0; //总消费
            double gmszmoney = 0;//成功消费

            dt.Columns.Add("Bili");
            // The total has to be complete before any share is computed, which is why this pass
            // comes first.
            foreach (DataRow buyrow in dt.Rows)
            {
                sumzongjine += Convert.ToDecimal(buyrow["gmmoney"].ToString());
            }

            foreach (DataRow buyrow in dt.Rows)
            {
                szmoney += Convert.ToDouble(buyrow["money"].ToString());
                gmszmoney += Convert.ToDouble(buyrow["gmmoney"].ToString());
                // Example: gmmoney 30 out of a 90 total gives 33.333..., which is cut to the first
                // five characters, "33.33", with no rounding. The bar is that value plus 20 pixels
                // wide, so 53.33.
                bilinum = (GetPercent(Convert.ToDecimal(buyrow["gmmoney"].ToString()), sumzongjine) * 100).ToString();
                if (bilinum.Length > 5)
                {
                    bilinum = bilinum.Substring(0, 5);
                }
                decimal imgnum = Convert.ToDecimal(bilinum);
                buyrow["Bili"] = "<img src='images/bar1.gif' height=10 width='" + (imgnum + 20) + "'/>&nbsp;&nbsp;" + imgnum.ToString("f2") + "%";
            }

            this.lbmoney.Text = szmoney.ToString("f2");
            this.lbchumoney.Text = gmszmoney.ToString("f2");
            this.replist.DataSource = dt;
            this.replist.DataBind();
        }
        //计算百分比
        public decimal GetPercent(decimal VoteCount, decimal TotalCounts)
        {
            // A zero total becomes 1, so an all-zero period gives 0 instead of a
            // DivideByZeroException.
            if (TotalCounts == 0)
            {
                TotalCounts = TotalCounts + 1;
            }
            return VoteCount / TotalCounts;
        }
    }
}

/*
 * Chart page that fills _data on the first request with comma-joined value/label objects from
 * DayData.GetGMDayData for a fixed date and id 1044. It adds up the amounts in chumoney. The same
 * load writes six bar images straight to the response, each sized by its share of 260. The button
 * rebuilds _data for the typed date when that date parses.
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
using AdUnion.Web.CPA;


namespace WebPay.User
{
    public partial class PieConut : System.Web.UI.Page
    {
        public string _data = string.Empty;
        public double chumoney;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                // The date passed here is fixed in the code, not taken from StimeBox.
                _data=List("2010-07-31");
        
        
        
        
                string percent = "";
                Decimal[] times = new Decimal[] { 20M, 40M, 50M, 30M ,100M,20M};
                foreach (Decimal time in times)
                {
                    // For 20 out of 260 the share is 0.0769…, which times 100 is 7.6923…. That is
                    // cut to the first five characters, "7.692", which serves as both the width
                    // and the label. 100 gives "38.46".
                    percent = (GetPercent(time, 260) * 100).ToString();
                    if (percent.Length > 5)
                    {
                        percent = percent.Substring(0, 5);
                    }

                    Response.Write("<img src='http://new.cnzz.com/v1/images/bar1.gif' height=10 width='" + percent + "'/>" + percent);
                
                
                
                }


            }

        }
        private void databind()
        {

        }
        //百分比
        public decimal GetPercent(decimal VoteCount, decimal TotalCounts)
        {

            // A zero total becomes 1, so the result is the count itself instead of a division by
            // zero.
            if (TotalCounts == 0)
            {

                TotalCounts = TotalCounts + 1;

            }

            return VoteCount / TotalCounts;

        }

        #region 趋势图
        private string List(string date)
        {
            string str = string.Empty;
            // The same date is passed as both start and end, so the query covers a single day.
            foreach (System.Data.DataRow dr in AdUnion.Web.DayData.GetGMDayData(Convert.ToDateTime(date), Convert.ToDateTime(date), 1044).Rows)
            {
                // Each row adds one object ending in a comma. The trailing comma is trimmed below,
                // and no rows gives an empty string.
                str += "{\"value\":" + Convert.ToDecimal(dr["gmmoney"]) + ",\"label\":\"" + dr["MD_Name"] + "收入：" + Convert.ToDecimal(dr["gmmoney"]) + "元\"},";
                // The running total starts at 0 on each request, because each request gets a new
                // page object.
                chumoney += Convert.ToDouble(dr["gmmoney"].ToString());
            }
            if (str != "")
            {
                return str.Substring(0, str.Length - 1);
            }
            else
                return "";

        }
        #endregion

        protected void Button1_Click(object sender, EventArgs e)
        {
            DateTime day;
            // A date that does not parse leaves _data empty for this postback.
            if (DateTime.TryParse(StimeBox.Text.Trim(), out day))
                _data=List(StimeBox.Text.Trim());
        }
    }
}

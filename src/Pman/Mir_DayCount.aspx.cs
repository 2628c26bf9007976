/*
 * Shows a merchant's daily totals for a date range, one table row per entry with a proportional
 * bar. Both dates default to today. The button looks up the promotion record whose id is typed in
 * gmid, and loads data for that record's RegId only when its PID equals the logged-in user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.Pman
{
    public partial class Mir_DayCount : UserBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                    StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
              
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Any exception here or in databind, such as a non-numeric id or date, is swallowed by
            // the empty catch, so the click shows nothing new.
            try
            {
                PromotionUserInfo piu = PromotionUserFactory.GetModel(int.Parse(gmid.Text));
                int pid = piu.PID;//商户的PID
                int userid=piu.RegId; //所属管理员
                if (this.UserId == pid)
                {
                    databind(userid);
                }
                else
                {
                    MessageObject.Show("商户信息不正确!");
                }
            }
            catch
            {
            }
         
        }
        private void databind(int userid)
        {
            decimal sumgm = 0;
            string bilinum = "";
            DateTime stime = DateTime.Parse(StimeBox.Text.Trim());
            DateTime etime = DateTime.Parse(EtimeBox.Text.Trim());
            DataTable dt = DayData.GetGMDayData(stime, etime,userid);
            
            Double sums =0,sumgms=0;   
            dt.Columns.Add("Bili");
            foreach (DataRow dr in dt.Rows)
            {
                sumgm += Convert.ToDecimal(dr["gmmoney"].ToString()); 
            }
            foreach (DataRow dr in dt.Rows)
            {
                sums += Convert.ToDouble(dr["money"].ToString());
                sumgms += Convert.ToDouble(dr["gmmoney"].ToString());
                // Each row's share of the gmmoney total, as a percent string cut to five
                // characters: 1 of 3 gives 33.333..., cut to "33.33"; 5 of 300 gives "1.666",
                // shown by f2 as 1.67%.
                bilinum = (GetPercent(Convert.ToDecimal(dr["gmmoney"].ToString()), sumgm) * 100).ToString();
                if (bilinum.Length > 5)
                {
                    bilinum = bilinum.Substring(0, 5);
                }
                decimal bi = Convert.ToDecimal(bilinum);
                // The bar width is the percent plus 20 pixels, so a 0% row still draws a 20-pixel
                // bar and 33.33% draws 53.33.
                dr["Bili"] = "<img src='images/bar1.gif' height=10 width='" + (bi + 20) + "'/>&nbsp;&nbsp;" + bi.ToString("f2") + "%";
            }
            lbmoney.Text = sums.ToString("f2");
            lbchumoney.Text = sumgms.ToString("f2"); //成功的支出
            replist.DataSource = dt;
            replist.DataBind();
        }
        public decimal GetPercent(decimal VoteCount, decimal TotalCounts)
        {
            // A zero total is replaced by 1 so the division cannot fail; when all gmmoney values
            // are zero, each row then shows 0%.
            if (TotalCounts == 0)
                TotalCounts++;
            return VoteCount / TotalCounts;
        }
    }
}

/*
 * Proxy report of per-merchant spending over a date range, limited to merchants linked to the
 * current user. databind loads every row from DayData.GetGMDayData with user 0, deletes rows whose
 * ID is not a RegId in the user's promotion list, and sums money over the rows that remain. It
 * runs on the first GET with today's date in both boxes and again on each Button1 click.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using System.Data;


namespace WebPay.Pman
{
    public partial class GMDayCount : AdUnion.Web.PUserBasepage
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
            // DateTime.Parse throws on text it cannot read as a date.
            System.DateTime stime = System.DateTime.Parse(this.StimeBox.Text.Trim());
            System.DateTime etime = System.DateTime.Parse(this.EtimeBox.Text.Trim());
            DataTable dt = AdUnion.Web.DayData.GetGMDayData(stime, etime, 0);
            DataTable dteziuser = AdUnion.Web.PromotionUserFactory.getparouserlistall(UserId);

            double szmoney = 0;//消费总额
            foreach (DataRow buyrow in dt.Rows)
            {
                bool isp = false;
                foreach (DataRow eziuserrow in dteziuser.Rows)
                {
                    // Each report row is compared with every linked merchant, so the work grows as
                    // rows times links.
                    if (int.Parse(buyrow["ID"].ToString()) == int.Parse(eziuserrow["RegId"].ToString()))
                    {
                        isp = true;
                    }
                }
                if (!isp)
                {
                    // Rows for other merchants are deleted, so neither the total nor the grid
                    // includes them.
                    buyrow.Delete();
                }
                else
                {
                    szmoney += Convert.ToDouble(buyrow["money"].ToString());
                }
            }
            this.lbmoney.Text = szmoney.ToString("f2");
            this.GridView1.DataSource = dt;
            this.GridView1.DataBind();
        }
    }
}

/*
 * Shows an administrator a three-day summary covering today, yesterday and the day before.
 * Page_Load first calls Encrypt.PayTimeout. When that returns false, it writes an alert script
 * that sends the browser to the site root and loads no data. Otherwise it calls Admin.chkAdmin(0)
 * and then the three binders. Each binder asks DayData.GetDayData for a single day, sums the money
 * and gmmoney columns into its own pair of labels and binds the rows to its own repeater.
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
using OKXR.Common;
using OKXR.Payment;
using OKXR.Utils;


namespace WebPay.Manage
{
    public partial class RecentCount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                // This runs on every request, postbacks included, because there is no IsPostBack
                // check, and it comes before any of the figures are read.
                Admin.chkAdmin(0);

                databind();
                databind2();
                databind3();
            }
        }
        private void databind()
        {
            lbTime1.Text = DateTime.Now.ToString("yyyy-MM-dd");

            // Begin and end are the same moment, so the query asks for one day, and GetDayData
            // decides which rows belong to it; the third argument is 0 on every call in these
            // pages.
            DateTime BeginTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            DataTable dt = DayData.GetDayData(BeginTime, EndTime, 0);
            double Money = 0, GmMoney = 0;
            foreach (DataRow dr in dt.Rows)
            {
                Money += Convert.ToDouble(dr["money"].ToString());
                GmMoney += Convert.ToDouble(dr["gmmoney"].ToString());
            }
            // Format f2 gives exactly two decimals, so a total of 15.5 shows as 15.50 and a total
            // of 3 shows as 3.00.
            lbmoney.Text = Money.ToString("f2");
            lbchumoney.Text = GmMoney.ToString("f2");
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
        private void databind2()
        {
            lbTime2.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

            // These are the same steps as databind, moved back one day, and they feed the second
            // set of labels and GridView2.
            DateTime BeginTime = DateTime.Now.AddDays(-1);
            DateTime EndTime = DateTime.Now.AddDays(-1);
            DataTable dt = DayData.GetDayData(BeginTime, EndTime, 0);
            double Money = 0, GmMoney = 0;
            foreach (DataRow dr in dt.Rows)
            {
                Money += Convert.ToDouble(dr["money"].ToString());
                GmMoney += Convert.ToDouble(dr["gmmoney"].ToString());
            }
            lbmoney2.Text = Money.ToString("f2");
            lbchumoney2.Text = GmMoney.ToString("f2");
            GridView2.DataSource = dt;
            GridView2.DataBind();
        }
        private void databind3()
        {
            lbTime3.Text = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");

            // These are the same steps again, two days back, and they fill the third set of labels
            // and GridView3.
            DateTime BeginTime = DateTime.Now.AddDays(-2);
            DateTime EndTime = DateTime.Now.AddDays(-2);
            DataTable dt = DayData.GetDayData(BeginTime, EndTime, 0);
            double Money = 0, GmMoney = 0;
            foreach (DataRow dr in dt.Rows)
            {
                Money += Convert.ToDouble(dr["money"].ToString());
                GmMoney += Convert.ToDouble(dr["gmmoney"].ToString());
            }
            lbmoney3.Text = Money.ToString("f2");
            lbchumoney3.Text = GmMoney.ToString("f2");
            GridView3.DataSource = dt;
            GridView3.DataBind();
        }
    }
}

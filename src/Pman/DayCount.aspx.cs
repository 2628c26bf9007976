/*
 * Shows day rows for a date range, keeping only rows whose ID appears as a RegId in the user list
 * fetched for the current UserId. On first load both date boxes are set to today and the table is
 * bound; Button1 rebinds with whatever dates are typed. The money, gmmoney and promoney sums are
 * added up only from rows that are kept.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using AdUnion.Web;
using OKXR.Common;


namespace WebPay.Pman
{
    public partial class DayCount : PUserBasepage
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
            // DateTime.Parse throws on text it cannot read, so an empty or malformed date box
            // makes the rebind fail.
            DateTime st = DateTime.Parse(StimeBox.Text.Trim());
            DateTime et = DateTime.Parse(EtimeBox.Text.Trim());
            DataTable dt = DayData.GetDayData(st, et,0);
            DataTable dtUser = PromotionUserFactory.getparouserlistall(UserId);
            double Money = 0, GmMoney = 0, ProMoney = 0;
            bool isp = false;
            foreach (DataRow dr in dt.Rows)
            {
                isp = false;
                foreach (DataRow drUser in dtUser.Rows)
                {
                    // Every user row is scanned even after a match is found; isp only records
                    // whether any RegId equals this row's ID.
                    if (int.Parse(dr["ID"].ToString()) == int.Parse(drUser["RegId"].ToString()))
                    {
                        isp = true;                        
                    }
                }
                if (!isp)
                {
                    // Delete marks the row for removal, and binding the table goes through its
                    // default view, which leaves deleted rows out, so only matching rows are
                    // rendered.
                    dr.Delete();
                }
                else
                {
                    Money += Convert.ToDouble(dr["money"].ToString());
                    GmMoney += Convert.ToDouble(dr["gmmoney"].ToString());
                    ProMoney += Convert.ToDouble(dr["promoney"].ToString());
                }
            }            
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
    }
}

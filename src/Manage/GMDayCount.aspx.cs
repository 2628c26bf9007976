/*
 * Admin page that lists the day rows from DayData.GetGMDayData for a date range and shows totals
 * of their money and gmmoney columns. Page_Load checks Encrypt.PayTimeout and admin access, sets
 * both date boxes to today on first load, and binds. Button1_Click binds again with whatever dates
 * the boxes hold.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class GMDayCount : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected Label lbmoney;
        protected Label lbchumoney;
        protected Repeater GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // When PayTimeout returns false, only an alert script that sends the browser to the
            // site root is written. The admin check and the binding are skipped.
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
                if (!IsPostBack)
                {
                    this.StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    databind();
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            databind();
        }

        private void databind()
        {
            // Both boxes must hold text that DateTime.Parse accepts, or it throws. The last
            // argument, 0, is passed to GetGMDayData as it stands.
            DateTime st = DateTime.Parse(StimeBox.Text.Trim());
            DateTime et = DateTime.Parse(EtimeBox.Text.Trim());
            DataTable dtDayData = DayData.GetGMDayData(st, et, 0);
            double money = 0, chargemoney = 0;

            foreach (DataRow dr in dtDayData.Rows)
            {
                // Each row's values are parsed from their string form, added up as doubles, and
                // shown with two decimals. For example, rows of 10.5 and 3 give "13.50".
                money += Convert.ToDouble(dr["money"].ToString());
                chargemoney += Convert.ToDouble(dr["gmmoney"].ToString());
            }
            lbmoney.Text = money.ToString("f2");
            lbchumoney.Text = chargemoney.ToString("f2");
            GridView1.DataSource = dtDayData;
            GridView1.DataBind();
        }
    }
}

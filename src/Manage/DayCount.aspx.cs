/*
 * Shows daily figures for a date range. databind parses the two date boxes, fetches a table from
 * DayData.GetDayData with 0 as the third argument, sums the money and gmmoney columns into two
 * totals, and binds the rows to the repeater. The first load uses today for both ends, after the
 * license check and chkAdmin with level 0, and Button1 rebinds with whatever dates are entered.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using OKXR.Common;

namespace WebPay.Manage
{
    public partial class DayCount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
                if (!IsPostBack)
                {
                    StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    databind();
                }
            }
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            databind();
        }
        #region  数据绑定
        private void databind()
        {
            // DateTime.Parse throws on text that is not a date, so both boxes have to hold valid
            // dates for the page to bind.
            DateTime _stime = DateTime.Parse(StimeBox.Text.Trim());
            DateTime _etime = DateTime.Parse(EtimeBox.Text.Trim());


            DataTable _dt = AdUnion.Web.DayData.GetDayData(_stime, _etime, 0);


            // Totals are kept as double and shown with "f2". For example, rows of 10.5 and 2.25
            // sum to 12.75 and display as "12.75".
            double zMonery = 0;
            double zhufuMonery = 0;


            foreach (System.Data.DataRow dr in _dt.Rows)
            {


                zMonery = zMonery + System.Convert.ToDouble(dr["money"].ToString());
                zhufuMonery = zhufuMonery + System.Convert.ToDouble(dr["gmmoney"].ToString());

            }

            lbmoney.Text = zMonery.ToString("f2");
            lbchumoney.Text = zhufuMonery.ToString("f2");

            GridView1.DataSource = _dt;
            GridView1.DataBind();

        }
        #endregion
    }
}

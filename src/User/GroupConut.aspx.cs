/*
 * Shows the logged-in user's income per group over a date range, as a pie chart and a table. List
 * gets rows from the CHART_Group_Money stored procedure through Select and turns each row into a
 * chart slice. It adds each UM amount to chumoney, binds the same rows to Repeater1 and returns
 * the chart HTML, which is stored in _data. The first request covers today so far; Button1_Click
 * uses the two date boxes instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using OKXR.Common;
using OKXR.Utils;
using OKXR.Payment;
using System.Data.SqlClient;
using AdUnion.Web;
using System.Text;
using InfoSoftGlobal;

namespace WebPay.User
{
    public class GroupConut : UserBasePage
    {
        public double chumoney;
        public string _data = string.Empty;

        protected HtmlForm form2;
        protected TextBox StimeBox;
        protected TextBox txtEndDate;
        protected Button Button1;
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                txtEndDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                // The range starts at today's 00:00:00 and ends at the current time.
                _data = List(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), DateTime.Now.ToString());
            }
        }
        private string List(string date, string endtime)
        {
            DataTable dt = Select(date, endtime, UserId).Tables[0];
            StringBuilder sb = new StringBuilder();
            sb.Append("<chart caption='' xAxisName='Month' yAxisName='Units' baseFont='宋体'  baseFontSize='12' baseFontColor='#000000' bgColor='#ffffff' showValues='0' formatNumberScale='0' showBorder='1'>");

            foreach (DataRow dr in dt.Rows)
            {
                // Each slice is labelled with the group name, a line break and its amount, and
                // uses UM as its value; a group "A" with UM 12.50 gives the value 12.50.
                sb.Append("<set label='" + dr["G_Name"].ToString() + "\n收入：" + Convert.ToDecimal(dr["UM"]).ToString() + "元' value='" + Convert.ToDecimal(dr["UM"]).ToString() + "' />");
                // chumoney starts at 0 on each request's new page object, so after the loop it
                // holds the total for the range.
                chumoney = chumoney + Convert.ToDouble(dr["UM"]);
            }
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();
            sb.Append("</chart>");
            // Renders Pie2D.swf at 600 by 300 with the id "myNext", using the XML built above.
            return InfoSoftGlobal.FusionCharts.RenderChartHTML("../Chart/Pie2D.swf", "", sb.ToString(), "myNext", "600", "300", false);
        }
        public static DataSet Select(string begindate, string enddate, int uid)
        {

            SqlParameter[] parms = 
            {
                Database.MakeInParam("@userid", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@beginTime", SqlDbType.DateTime, 4, begindate),
                Database.MakeInParam("@endTime", SqlDbType.DateTime, 4, enddate)
            };

            return Database.ExecuteDataset(CommandType.StoredProcedure, "CHART_Group_Money", parms);
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // An end date typed as "yyyy-MM-dd" has no time part, so it is read as midnight at the
            // start of that day.
            _data = List(StimeBox.Text.Trim(), txtEndDate.Text.Trim());
        }
}
}

/*
 * Shows the signed-in promoter's income per group for a date range as a 2D pie chart plus a table.
 * The first load uses today as both start and end date; the search button uses the typed dates.
 * Both call List, which gets rows through Select from the P_CHART_Group_Money stored procedure.
 * List binds those rows to Repeater1 and returns chart HTML that the page prints from _data,
 * adding each row's income to chumoney along the way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using AdUnion.Web;
using OKXR.Common;
using System.Data.SqlClient;

namespace WebPay.Pman
{
    public class GroupConut : PUserBasepage
    {
        public string _data = string.Empty;
        /// <summary>
        /// Running sum of the UM column over the chart rows. List runs at most once per request, so
        /// this holds that request's total.
        /// </summary>
        public double chumoney = 0;
        protected HtmlForm form2;
        protected TextBox gmid;
        protected TextBox StimeBox;
        protected TextBox txtEndDate;
        protected Button Button1;
        protected Repeater Repeater1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // Both date boxes start at today and open the WdatePicker calendar on focus.
                this.StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                this.txtEndDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txtEndDate.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                //初始化图表
                _data = List(this.StimeBox.Text.Trim(), this.txtEndDate.Text.Trim(), UserId);
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            _data = List(this.StimeBox.Text.Trim(), this.txtEndDate.Text.Trim(), UserId);
        }
        private string List(string date, string endtime, int userid)
        {
            DataTable dt = Select(date, endtime, userid).Tables[0];
            StringBuilder strXML = new StringBuilder();
            strXML.Append("<chart caption='' xAxisName='Month' yAxisName='Units' baseFont='宋体'  baseFontSize='12' baseFontColor='#000000' bgColor='#ffffff' showValues='0' formatNumberScale='0' showBorder='1'>");
            foreach (DataRow row in dt.Rows)
            {
                // Each row becomes one slice. For G_Name North and UM 12.5, the label is the name,
                // a line break and the income text ending in 12.5元, the value is 12.5, and
                // chumoney grows by 12.5.
                strXML.Append("<set label='" + row["G_Name"].ToString() + "\n收入：" + Convert.ToDecimal(row["UM"]).ToString() + "元' value='" + Convert.ToDecimal(row["UM"]).ToString() + "' />");
                chumoney += Convert.ToDouble(row["UM"]);
            }
            this.Repeater1.DataSource = dt.DefaultView;
            this.Repeater1.DataBind();
            strXML.Append("</chart>");
            // The chart XML is passed to FusionCharts with the Pie2D.swf movie, chart id myNext
            // and a size of 600 by 300.
            return InfoSoftGlobal.FusionCharts.RenderChartHTML("../Chart/Pie2D.swf", "", strXML.ToString(), "myNext", "600", "300", false);
        }
        public static DataSet Select(string begindate, string enddate, int uid)
        {
            // uid fills @PID, and the two date strings fill the begin and end time parameters of
            // the stored procedure.
            SqlParameter[] parameters =
                {   
                    Database.MakeInParam("@PID", SqlDbType.Int, 4,uid),
                    Database.MakeInParam("@beginTime", SqlDbType.DateTime, 4,begindate),
                    Database.MakeInParam("@endTime", SqlDbType.DateTime, 4,enddate)
		                                   };
            return Database.ExecuteDataset(CommandType.StoredProcedure, "P_CHART_Group_Money", parameters);
        }
    }
}

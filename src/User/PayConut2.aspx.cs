/*
 * Shows, for the signed-in user, how many payments of each pay type fall within a date range. The
 * counts appear as a FusionCharts pie and as rows in Repeater1. List runs the CHART_PAY_COUNT
 * stored procedure through Select and writes one chart entry per row, labelled with the pay type
 * name and count. It also adds a payname column for the repeater and returns the chart HTML into
 * _data. The first request covers today, and the button uses the two date boxes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Payment;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.User
{
    public partial class PayConut2 : UserBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");

                txtEndtime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndtime.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                // Both strings become today at midnight once List converts them.
                _data = List(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), DateTime.Now.ToString("yyyy-MM-dd"));
            }
        }
        public string _data = string.Empty;
        public double chumoney;
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Convert.ToDateTime in List throws if either box does not hold a date.
            _data = List(StimeBox.Text, txtEndtime.Text);
        }

        #region 趋势图
        private string List(string date,string endtime)
        {
            // The dates are parsed and turned back into strings for Select, which passes them as
            // DateTime parameters.
            DataTable dataquery = Select(Convert.ToDateTime(date).ToString(), Convert.ToDateTime(endtime).ToString(), UserId).Tables[0];
            StringBuilder sb=new StringBuilder();
            sb.Append("<chart caption='' xAxisName='Month' yAxisName='Units' baseFont='宋体'  baseFontSize='12' baseFontColor='#000000'  showValues='0' formatNumberScale='0' showBorder='0'>");
            dataquery.Columns.Add("payname");
            
            foreach (System.Data.DataRow dr in dataquery.Rows)
            {
                string payname = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), int.Parse(dr["PayType"].ToString()));
                // A pay type with no enum member is labelled as an SMS recharge in the chart.
                if (payname == null)
                {
                    payname = "短信充值";
                }
                sb.Append("<set label='" + payname + "," + Convert.ToDecimal(dr["Counts"]) + "次' value='" + Convert.ToDecimal(dr["Counts"]) + "' />");
                
                // This cast needs PayType to be an int column, while the chart label above parses
                // its text. Type 300 shows as SMS, and other types use the enum name.
                if ((int)dr["PayType"] == 300)
                {
                    dr["payname"] = "短信";
                }
                else
                {
                    dr["payname"] = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), (int)dr["PayType"]);
                }
                
            }
            sb.Append("</chart>");

            Repeater1.DataSource = dataquery.DefaultView;
            Repeater1.DataBind();
            // Pie2D.swf loads from ../Chart relative to this page and draws at 600 by 250 under
            // the id myNext, with the XML built above embedded.
            return InfoSoftGlobal.FusionCharts.RenderChartHTML("../Chart/Pie2D.swf", "", sb.ToString(), "myNext", "600", "250", false);
        }




        #endregion

        /// <summary>
        /// Static, so it needs no page state. uid limits the rows to one user, and the two strings
        /// become the begin and end parameters.
        /// </summary>
        public static DataSet Select(string date, string endtime, int uid)
        {
            SqlParameter[] parms = new SqlParameter[]{
                Database.MakeInParam("@USERID",SqlDbType.Int,4,uid),
                Database.MakeInParam("@BeginTimer",SqlDbType.DateTime, 4,date),
                Database.MakeInParam("@EndTimer",SqlDbType.DateTime, 4,endtime)
            };
            return Database.ExecuteDataset(CommandType.StoredProcedure, "CHART_PAY_COUNT", parms);
        }
    }
}

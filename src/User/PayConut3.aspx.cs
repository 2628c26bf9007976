/*
 * Shows a pie chart of the user's payment totals per pay type over a date range. Select calls the
 * CHART_PAY_COUNT stored procedure with the user id and the two bounds. List turns each returned
 * row into a FusionCharts set element and renders Pie2D.swf into _data, which the markup writes
 * out. The first load uses today; Button1 uses the two text boxes.
 */
namespace WebPay.User
{
    using AdUnion.Web;
    using InfoSoftGlobal;
    using OKXR.Common;
    using OKXR.Payment;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class PayConut3 : UserBasePage
    {
        protected HtmlForm form2;
        protected TextBox StimeBox;
        protected TextBox txtEndtime;
        protected Button Button1;
        public string _data = string.Empty;
        public double chumoney;

        protected void Button1_Click(object sender, EventArgs e)
        {
            this._data = this.List(this.StimeBox.Text, this.txtEndtime.Text);
        }

        /// <summary>
        /// Convert.ToDateTime throws on text that is not a date. The parsed values go back to
        /// strings and into DateTime parameters.
        /// </summary>
        private string List(string date, string endtime)
        {
            DataTable table = Select(Convert.ToDateTime(date).ToString(), Convert.ToDateTime(endtime).ToString(), base.UserId).Tables[0];
            StringBuilder builder = new StringBuilder();
            builder.Append("<chart caption='' xAxisName='Month' yAxisName='Units' baseFont='宋体'  baseFontSize='12' baseFontColor='#000000'  showValues='0' formatNumberScale='0' showBorder='1'>");
            foreach (DataRow row in table.Rows)
            {
                string payname = Enum.GetName(typeof(PayMentFactory.PayType), int.Parse(row["PayType"].ToString()));
                // Pay types outside the enum get null from GetName and are labelled as SMS top-up.
                if (payname == null)
                {
                    payname = "短信充值";
                }
                // The label joins the name and the amount with a 元 suffix. A row with UM 120.5
                // gives label "name,120.5元" and value 120.5.
                builder.Append("<set label='" + payname + "," + Convert.ToDecimal(row["UM"]).ToString() + "元' value='" + Convert.ToDecimal(row["UM"]).ToString() + "' />");
            }
            builder.Append("</chart>");
            return FusionCharts.RenderChartHTML(@"../Chart/Pie2D.swf", "", builder.ToString(), "myNext", "100%", "300", false);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                this.txtEndtime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txtEndtime.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                // Both bounds resolve to 00:00 today, because the end string carries no time.
                this._data = this.List(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), DateTime.Now.ToString("yyyy-MM-dd"));
            }
        }

        public static DataSet Select(string date, string endtime, int uid)
        {
            SqlParameter[] parameterValues =
            {
                Database.MakeInParam("@USERID", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@BeginTimer", SqlDbType.DateTime, 4, date),
                Database.MakeInParam("@EndTimer", SqlDbType.DateTime, 4, endtime)
            };
            return Database.ExecuteDataset(CommandType.StoredProcedure, "CHART_PAY_COUNT", parameterValues);
        }
    }
}

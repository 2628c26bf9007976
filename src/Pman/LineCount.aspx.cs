/*
 * Builds chart data for one day for the logged-in user. List gets rows from the P_CHART_DayMoney
 * stored procedure through Select. It turns each row's Count into an object string for _data and
 * binds the rows to replist. GetMaxValue then puts the largest count in _max and the total in
 * _mytotal, so markup reading these fields sees the values for the current request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using AdUnion.Web;
using OKXR.Common;


namespace WebPay.Pman
{
    public partial class LineConut : PUserBasepage
    {
        public string _data;
        public decimal _max, _mytotal;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                StimeBox.Attributes.Add("onFocus", "WdatePicker({isShowWeek:true})");
                // DateTime.Now.ToString() gives the full date and time in the current culture,
                // while the button path sends the box's yyyy-MM-dd text; both go to the stored
                // procedure as a DateTime parameter.
                _data = List(DateTime.Now.ToString(), UserId, out _max);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            _data = List(StimeBox.Text.Trim(), UserId, out _max);
        }

        /// <summary>
        /// Values are copied into a 24-slot array, so slots past the end of the list stay 0 and
        /// still take part in the max; for example, 5, 12 and 3 give a total of 20 and a max of 12.
        /// </summary>
        public static decimal GetMaxValue(ArrayList arrList, out decimal _total)
        {
            decimal[] arr = new decimal[24];
            _total = 0;
            for (int j = 0; j < arrList.Count; j++)
            {
                _total += Convert.ToDecimal(arrList[j]);
                arr[j] = Convert.ToDecimal(arrList[j]);
            }
            decimal max = arr[0];
            decimal min = arr[0];
            for (int i = 0; i < arr.Length; i++)
            {
                if (max < arr[i])
                {
                    max = arr[i];
                }
                if (min > arr[i])
                {
                    min = arr[i];
                }
            }
            return max;
        }

        private string List(string date, int uid, out decimal _imax)
        {
            string _jm = string.Empty;
            DataTable dt = Select(date, uid).Tables[0];
            ArrayList arrList = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                // Each row appends {"value":N,"tip":...} followed by a comma, and the Substring
                // below drops the last comma; when there are no rows the result stays an empty
                // string.
                _jm += "{\"value\":" + dr["Count"].ToString() + ",\"tip\":\"收入：#val#元\"},";
                arrList.Add(dr["Count"].ToString());
            }
            replist.DataSource = dt;
            replist.DataBind();

            _imax = GetMaxValue(arrList, out _mytotal);
            if (_jm != "")
            {

                return _jm.Substring(0, _jm.Length - 1);
            }
            else return "";
        }

        /// <summary> 查询会员时段统计 </summary>
        /// <param name="date">查询时间</param>
        public static DataSet Select(string date, int uid)
        {
            SqlParameter[] arrParms = { OKXR.Common.Database.MakeInParam("@DateTime", SqlDbType.DateTime, 4, date), OKXR.Common.Database.MakeInParam("@PID", SqlDbType.Int, 4, uid) };
            return OKXR.Common.Database.ExecuteDataset(CommandType.StoredProcedure, "P_CHART_DayMoney", arrParms);
        }
    }
}

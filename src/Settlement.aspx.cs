/*
 * Public rate page. On the first request it reads the Pay_Price row with Pri_Type 0 and builds
 * script that writes each rate as a percentage into elements price_100 to price_114 and price_300.
 * That script is then passed to HtmlSettlement.LoadTemplate.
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
using OKXR.Payment;
using System.Data.SqlClient;
using OKXR.Common;
using WebPay.App_Code;

namespace WebPay
{
    public partial class Settlement : System.Web.UI.Page
    {
        protected string _js = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                string _sql = "select * from Pay_Price where Pri_Type = " + 0;

                // Only the first row is used, and an empty result makes dt.Rows[0] throw.
                DataTable dt = Database.ExecuteDataset(CommandType.Text, _sql).Tables[0];

                string rate = String.Empty;

                for (int i = 100; i <= 114; i++)
                {
                    // A stored 0.5 becomes "50%". The loop covers the 15 columns Pay_100 to
                    // Pay_114.
                    rate = Convert.ToString(Convert.ToDouble(dt.Rows[0]["Pay_" + i.ToString()].ToString()) * 100) + "%";
                    _js = _js + "document.getElementById(\"price_" + i.ToString() + "\").innerHTML='" + rate + "';";

                }
                rate = Convert.ToString(Convert.ToDouble(dt.Rows[0]["Pay_300"].ToString()) * 100) + "%";
                _js = _js + "document.getElementById(\"price_300\").innerHTML='" + rate + "';";
                
            }

            // This runs on postbacks too, with an empty script then, because _js is only built on
            // the first request.
            new HtmlSettlement("path").LoadTemplate(_js);
        }
    }
}

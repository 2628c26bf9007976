/*
 * Builds _js for the signed-in user's rate page. On the first request it loads the user and reads
 * the Pay_Price row whose Pri_Type equals that user's Member_Type. It then writes each rate from
 * Pay_100 to Pay_114 and Pay_300 as a percentage into the matching price_ element.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using OKXR.Common;
using OKXR.Payment;
using AdUnion.Web;

namespace WebPay.User
{
    public partial class Settlement : UserBasePage
    {
        protected string _js = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                UserInfo muser = AdUnion.Web.UserFactory.GetUserInfoById(UserId);
                // Only the first matching row is read, and no matching row makes dt.Rows[0] throw.
                string _sql = "select * from Pay_Price where Pri_Type = " + muser.Member_Type;

                DataTable dt = Database.ExecuteDataset(CommandType.Text, _sql).Tables[0];

                string percent = String.Empty;

                for (int i = 100; i <= 114; i++)
                {
                    // A stored 0.5 becomes "50%", and the script sets that text as the innerHTML
                    // of price_100 through price_114.
                    percent = Convert.ToString((Convert.ToDouble(dt.Rows[0]["Pay_" + i.ToString()].ToString()) * 100)) + "%";
                    _js = _js +"document.getElementById(\"price_"+i.ToString()+"\").innerHTML='"+percent+"';";
                }
                percent = Convert.ToString((Convert.ToDouble(dt.Rows[0]["Pay_300"].ToString()) * 100)) + "%";
                _js = _js + "document.getElementById(\"price_300\").innerHTML='" + percent + "';";                
            }

        }
    }
}

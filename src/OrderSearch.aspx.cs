/*
 * Looks up payment orders by external order ID and pay type from a posted form. It hands the
 * matches to an HtmlOrder template as HTML table rows. A request that is not a POST loads the
 * template with no results.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using OKXR.Common;

namespace WebPay
{
    public class OrderSearch : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The template object is created on every load, and its constructor argument is passed
            // as it stands.
            WebPay.App_Code.HtmlOrder html = new App_Code.HtmlOrder("fds");

            if (!IsPostBack)
            {

                // The query runs only on a POST that ASP.NET does not see as its own postback,
                // such as a plain HTML form posting here.
                if (OKXRRequest.IsPost())
                {
                    // A missing "name" field gives null, and calling ToString on it throws.
                    // int.Parse throws on a missing or non-numeric pay type.
                    string outorderid = Request.Form["name"].ToString();
                    string str = "";
                    int paytype = int.Parse(Request.Form["ddlpaytype"].ToString());

                    System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                    strSql.Append("select * from User_Pay_Order");
                    strSql.Append(" where OutOrderId=@OutOrderId and PayType = @PayType");
                    SqlParameter[] parameters = {
					    new SqlParameter("@OutOrderId", SqlDbType.VarChar,50),
                        new SqlParameter("@PayType", SqlDbType.Int,4)};
                    parameters[0].Value = outorderid;
                    parameters[1].Value = paytype;

                    DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters).Tables[0];
                    // These two display columns hold names worked out per row below.
                    dt.Columns.Add("payname");
                    dt.Columns.Add("stuasname");

                    foreach (DataRow dr in dt.Rows)
                    {
                        // The numeric status becomes its OrderStatusErr name. A value with no
                        // member leaves the cell empty.
                        dr["stuasname"] = System.Enum.GetName(typeof(OKXR.Payment.PayMentFactory.OrderStatusErr), dr["Status"]);
                        // Pay type 300 gets a fixed text label instead of a PayType enum name.
                        if (((int)dr["PayType"]) == 300)
                        {
                            dr["payname"] = "短信";
                        }
                        else
                        {
                            dr["payname"] = System.Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), (int)dr["PayType"]);
                        }
                        // Amount is formatted with "c2", which is currency with two decimals in
                        // the current culture, then a literal unit. Order ID and user name are
                        // HTML-encoded.
                        str += "<tr bgcolor=\"#F7F7DE\"><td>" + HttpUtility.HtmlEncode(dr["OutOrderId"].ToString()) + "</td><td>" + dr["payname"] + "</td><td>" + Convert.ToDecimal(dr["Amount"]).ToString("c2") + " 元</td><td>" + HttpUtility.HtmlEncode(dr["UserName"].ToString()) + "</td><td>" + dr["stuasname"] + "</td><td>" + dr["CompleteTime"] + "</td></tr>";


                    }
                    // If nothing matched, str is empty and the template is loaded with an empty
                    // string.
                    html.LoadTemplate(str);

                }
                else
                {
                    html.LoadTemplate();
                }
            }



        }
    }
}

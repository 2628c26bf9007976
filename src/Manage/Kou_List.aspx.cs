/*
 * Admin order list filtered by a date range, pay type and two optional ids. On first load it also
 * handles the GET actions kou, huan and prohuan on an okxrorderid, passing each to PayMentKou.
 * After kou and prohuan it redirects to CPSCount.aspx with a status. BindData fetches one page of
 * 40 rows from PayMentKou.Get_kou_List, adds readable status and pay-type names and sets
 * TotalMoney. The search button and the pager both call it again.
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
namespace WebPay.Manage
{
    public class Kou_List : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtgmid;
        protected System.Web.UI.WebControls.TextBox txtmdid;
        protected System.Web.UI.WebControls.DropDownList ddlpayType;
        protected System.Web.UI.WebControls.TextBox StimeBox;
        protected System.Web.UI.WebControls.TextBox EtimeBox;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divmoney;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        /// <summary>
        /// These are display strings for the page markup, and only TotalMoney is reassigned, at the
        /// end of BindData.
        /// </summary>
        protected string TotalMoney = "0.00元";
        protected string TotalMoney2 = "0.00元";
        protected string TotalMoney3 = "0.00元";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Admin level 9 is the only level passed to the check.
            Admin.chkAdmin(new int[] { 9 });
            if (!IsPostBack)
            {
                // The format has a literal 1 as the day, so the start box defaults to the first of
                // the current month.
                StimeBox.Text = System.DateTime.Now.ToString("yyyy-MM-1");
                EtimeBox.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                // Value 0 means all pay types. The PayType enum values follow, then 300 for SMS,
                // which BindData labels separately.
                ddlpayType.Items.Add(new ListItem("所有分类", "0"));
                foreach (int fvalue in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                {
                    ddlpayType.Items.Add(new ListItem(Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), fvalue), fvalue.ToString()));
                }
                ddlpayType.Items.Add(new ListItem("短信", "300"));

                // Actions run only on a first (non-postback) request that passes IsFromThisSite.
                // They come before BindData, so the huan branch, which does not redirect, lists
                // data after the change.
                if (Request["action"] != null && OKXR.Common.OKXRRequest.IsFromThisSite())
                {
                    if (OKXR.Common.OKXRRequest.GetString("action") == "kou" && OKXR.Common.OKXRRequest.GetString("okxrorderid")!="")
                    {
                        OKXR.Payment.PayMentKou.orderkou(OKXR.Common.OKXRRequest.GetString("okxrorderid")); 
                         
                        // Redirect(url) ends the response, so BindData below does not run after
                        // this action.
                        Response.Redirect("CPSCount.aspx?status=2");
                    }
                    else if (OKXR.Common.OKXRRequest.GetString("action") == "huan")
                    {
                        if (OKXR.Common.OKXRRequest.GetString("okxrorderid") != "")
                        { 
                            OKXR.Payment.PayMentKou.orderhuan(OKXR.Common.OKXRRequest.GetString("okxrorderid"));
                        }
                    }
                    else if (OKXR.Common.OKXRRequest.GetString("action") == "prohuan" && OKXR.Common.OKXRRequest.GetString("okxrorderid") != "")
                    { 
                        OKXR.Payment.PayMentKou.orderhuan_pro(OKXR.Common.OKXRRequest.GetString("okxrorderid"));
                        Response.Redirect("CPSCount.aspx?status=3");
                    }
                }
                BindData();
            }
        }

        private void BindData()
        {
            PBox1.Clear();
            double TotalPayMoney, TotalFee;
            int totalNum = 0;
            double sumMoney = 0;
            int stype = int.Parse(ddlpayType.SelectedValue);
            int MDID = 0;
            int gid = 0;
            // No control sets the order state, so 0 is always passed.
            int orderstate = 0;
            // Empty id boxes mean 0, and non-numeric text makes int.Parse throw.
            if (txtgmid.Text != "")
            {
                gid = int.Parse(txtgmid.Text);
            }
            if (txtmdid.Text != "")
            {
                MDID = int.Parse(txtmdid.Text);
            }
          
            string keyword = string.Empty;
            DateTime Stime = DateTime.Parse(StimeBox.Text.Trim());
            // The end bound moves to midnight after the chosen day, so that whole day lies before
            // it.
            DateTime Etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
            // The page index comes from the pager and the page size is 40. Of the out values, only
            // totalNum and TotalPayMoney are used below.
            DataTable dt = OKXR.Payment.PayMentKou.Get_kou_List(gid, stype, orderstate, MDID, keyword, PBox1.CurrentPage, 40, Stime, Etime, 2, out totalNum, out TotalFee, out sumMoney, out TotalPayMoney);
            dt.Columns.Add("payname");
            dt.Columns.Add("stuasname");
            PBox1.Total = totalNum;

            foreach (DataRow R in dt.Rows)
            {
                R["stuasname"] = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.OrderStatusEnum), R["Status"]);
                // 300 is the SMS entry added to the dropdown. Other values go through
                // Enum.GetName, which yields null for a value not in PayType.
                if (int.Parse(R["PayType"].ToString()) == 300)
                {
                    R["payname"] = "短信";
                }
                else
                {
                    R["payname"] = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), (int)R["PayType"]);
                }
            }
            
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();
            // f2 keeps two decimals, so 1234.5 shows as 1234.50元.
            TotalMoney = TotalPayMoney.ToString("f2") + "元";
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}

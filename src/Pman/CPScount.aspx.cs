/*
 * Lists one page of orders for the signed-in UserId, with filters, paging and three money totals,
 * and marks which paid orders may be deducted. Page_Load sets both dates to today, fills the
 * pay-type list from PayType plus a hand-added code 300, and binds. BindData reads the status
 * query value to choose extra header cells, then gets 15 rows and the totals from
 * PromotionUserFactory.Get_Pro_PayList. For each paid order it compares the completion time with
 * the user's end time from getusertimeall to build a deduct link. Orders that are already deducted
 * get a return link instead.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Pman
{
    public partial class CPSCount : PUserBasepage
    {
        protected HtmlForm form1;
        protected TextBox txtgmid;
        protected TextBox txtmdid;
        protected DropDownList ddlpayType;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected HtmlGenericControl spangmmoney;
        protected Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        /// <summary>
        /// Header cell HTML for the optional columns. BindData sets it from the status query value:
        /// both cells for status 2, only the action cell for status 3.
        /// </summary>
        protected string tdhuodong = string.Empty;

        protected string tdcaozuo = string.Empty;


        protected string TotalMoney = "0.00元";
        protected string TotalMoney2 = "0.00元";
        protected string TotalMoney3 = "0.00元";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //分类绑定
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                ddlpayType.Items.Add(new ListItem("所有分类", "0"));
                foreach (int i in Enum.GetValues(typeof(OKXR.Payment.PayMentFactory.PayType)))
                {
                    ddlpayType.Items.Add(new ListItem(Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), i), i.ToString()));
                }
                ddlpayType.Items.Add(new ListItem("短信", "300"));
                BindData();    
            }
            
        }

        private void BindData()
        {

            PBox1.Clear();

            double totalMoney = 0; //商户应该收到的金额
            int totalRows = 0;
            double totalmoney2 = 0;//cps点卡支付实际的收款
            double totalmoney3 = 0;//cps支付支付实际收款

            // The value 0 belongs to the first list item, 所有分类.
            int payType = Int32.Parse(ddlpayType.SelectedValue);
            int gmid = 0;
            int gid = 0;

            int status = OKXRRequest.GetInt("status", 0);
            spangmmoney.Visible = false;

            switch (status)
            {
                case 2:
                    tdhuodong = "<td>活动时间</td>";
                    tdcaozuo = "<td>操作</td>";
                    spangmmoney.Visible = true;
                    break;
                case 3:
                    tdcaozuo = "<td>操作</td>";
                    break;
                default:
                    break;
            }

            // Empty boxes leave both IDs at 0, and non-numeric text makes Int32.Parse throw.
            // txtgmid feeds gid and txtmdid feeds gmid.
            if (txtgmid.Text != "")
            {
                gid = Int32.Parse(txtgmid.Text);
            }
            if (txtmdid.Text != "")
            {
                gmid = Int32.Parse(txtmdid.Text);
            }
            DateTime Stime = DateTime.Parse(StimeBox.Text.Trim());
            // The end date is moved one day later so that the whole end day is included.
            DateTime Etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);


            // The page size is fixed at 15 here instead of coming from PBox1. The row count and
            // the three totals come back through the out parameters.
            DataTable dt = PromotionUserFactory.Get_Pro_PayList(gid, UserId, payType, gmid, PBox1.CurrentPage, 15, Stime, Etime, status, out totalRows, out totalMoney, out totalmoney2, out totalmoney3);
            // The time table is read once for each bind and scanned in full for every paid row.
            DataTable dttime = UserFactory.getusertimeall();

            dt.Columns.Add("payname");
            dt.Columns.Add("stuasname");
            dt.Columns.Add("koutxt");
            dt.Columns.Add("usertime");

            PBox1.Total = totalRows;
            foreach (DataRow dr in dt.Rows)
            {
                dr["stuasname"] = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.OrderStatusEnum), dr["Status"]); 
                if (int.Parse(dr["Status"].ToString()) == (int)OKXR.Payment.PayMentFactory.OrderStatusEnum.支付成功)
                {
                    foreach (DataRow dtdr in dttime.Rows)
                    {
                        if (dr["UserId"].ToString() == dtdr["userid"].ToString())
                        {
                            // TS is the completion time minus the user's end time, in minutes,
                            // compared with the gqtime setting. With gqtime 30, an order finished
                            // 45 minutes after the end time gives 扣, one finished 10 minutes after
                            // gives 危险, and one finished at or before the end time, or exactly 30
                            // minutes after, gives 不能.
                            TimeSpan TS = DateTime.Parse(dr["CompleteTime"].ToString()).Subtract(DateTime.Parse(dtdr["endtime"].ToString()));
                            // gqtime must be an integer appSetting. A missing key makes the
                            // ToString call throw.
                            int gqtime = int.Parse(System.Configuration.ConfigurationManager.AppSettings["gqtime"].ToString());
                            if (TS.TotalMinutes >  gqtime)
                            {
                                dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=prokou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">扣</a> ";
                            }
                            else if (TS.TotalMinutes > 0&TS.TotalMinutes <gqtime)
                            {
                                dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=prokou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">危险</a> ";
                            }
                            else
                            {
                                dr["koutxt"] = "不能";
                            }
                            // When several time rows share the user id, the last one wins, because
                            // the loop does not stop at a match.
                            dr["usertime"] = dtdr["endtime"].ToString();
                        }
                    }
                    // If no time row matched, usertime is still DBNull, whose ToString is empty.
                    // The order then shows 无记录 and a deduct link.
                    if (dr["usertime"].ToString() == "")
                    {
                        dr["usertime"] = "无记录";
                        dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=prokou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">扣</a> ";
                    }
                }
                // Orders that are already deducted get a link that returns the deduction, using
                // action prohuan.
                if (int.Parse(dr["Status"].ToString()) == (int)OKXR.Payment.PayMentFactory.OrderStatusEnum.已扣量)
                {
                    dr["koutxt"] = "<a onclick=\"return confirm('是否确定退还？')\" href=\"Kou_List.aspx?action=prohuan&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">还</a>";
                }

                // Code 300 is the SMS entry added to the list by hand, so it is named directly
                // instead of through Enum.GetName.
                if ((int)dr["PayType"] == 300)
                {
                    dr["payname"] = "短信";    
                }
                else
                {
                    dr["payname"] = Enum.GetName(typeof(OKXR.Payment.PayMentFactory.PayType), (int)dr["PayType"]);    
                }

                // Amount and Pro_money are rewritten as two-decimal text, so 12.5 becomes "12.50".
                dr["Amount"] = Convert.ToDouble(dr["Amount"].ToString()).ToString("f2");
                dr["Pro_money"] = Convert.ToDouble(dr["Pro_money"].ToString()).ToString("f2");

            }

            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind(); 

            TotalMoney = totalMoney.ToString("f2") + "元";
            TotalMoney2 = totalmoney2.ToString("f2") + "元";
            TotalMoney3 = totalmoney3.ToString("f2") + "元"; 
            
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // A new search restarts at page 0, so the pager cannot point past the end of a smaller
            // result.
            this.PBox1.CurrentPage = 0;
            BindData();
        }

        protected void Spliter_Click(object sender, EventArgs e)
        {
            // Paging keeps the current filters, because BindData reads the filter boxes on every
            // call.
            BindData();
        }
    }
}

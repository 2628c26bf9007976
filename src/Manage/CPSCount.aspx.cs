/*
 * Admin report of payment orders. After a license check and an admin check, the first load
 * defaults both date boxes to today, fills the pay-type list, may prefill the user id from the
 * query string, and then runs BindData. BindData takes the status from the query string and the
 * other filters from the form, queries either the promoter pay list or the general order list, and
 * adds display columns to each row: pay name, status name, platform earning and a deduction link.
 * It then binds the repeater and formats the totals into the TotalMoney fields.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using OKXR.Payment;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class CPSCount : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtgmid;
        protected TextBox txtproid;
        protected TextBox txtmdid;
        protected DropDownList ddlpayType;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected TextBox txtusername;
        protected DropDownList ddlorwhere;
        protected TextBox txtorderid;
        protected HtmlGenericControl divmoney;
        protected HtmlGenericControl spangmmoney;
        protected Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        /// <summary>
        /// Holds an extra header cell, which is set only for the paid and deducted statuses.
        /// </summary>
        protected string tdcaozuo = string.Empty;
        protected string tdhuodong = string.Empty;
        protected string TotalMoney = "0.00元";
        protected string TotalMoney2 = "0.00元";
        protected string TotalMoney3 = "0.00元";
        protected string TotalMoney4 = "0.00元";
        protected string TotalMoney5 = "0.00元";
        protected void Page_Load(object sender, EventArgs e)
        {
            // If Encrypt.PayTimeout returns false, an alert is written and the rest of the load,
            // including the admin check, is skipped.
            if (Encrypt.PayTimeout() == false)
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
            if (!Page.IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");

                ddlpayType.Items.Add(new ListItem("所有分类", "0"));
                // Adds one item per PayType member, each valued by its number. Value 0 is the
                // all-categories entry, and 300 is added separately for SMS to match the PayType
                // check in BindData.
                foreach (int i in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    ddlpayType.Items.Add(new ListItem(Enum.GetName(typeof(PayMentFactory.PayType), i), i.ToString()));
                }
                ddlpayType.Items.Add(new ListItem("短信", "300"));
                // With action=userpay and a non-empty userid in the query string, the user id box
                // is prefilled before the first BindData.
                if (Request["action"] != null)
                {
                    if (OKXRRequest.GetString("action") == "userpay" && OKXRRequest.GetString("userid") != "")
                    {
                        txtgmid.Text = OKXRRequest.GetString("userid");
                    }
                }
                BindData();
            }

        }
        private void BindData()
        {
            double daoMoney = 0;
            PBox1.Clear();
            double totalMoney = 0, totalMoney2 = 0, totalMoney3 = 0, totalMoney4 = 0;

            int totalCount = 0;
            double platformMoney = 0;
            int payType = int.Parse(ddlpayType.SelectedValue);
            int mdid = 0;
            int gmid = 0;
            // Status comes from the query string, not from a form field, so it stays the same
            // across postbacks to the same URL; it defaults to 0.
            int status = OKXRRequest.GetInt("status", 0);
            ulong okxrorderid = 0;
            String outorderid = string.Empty;
            divmoney.Visible = false;
            // Only the paid and deducted statuses show the money panel; for deducted orders the
            // spangmmoney part inside it is hidden. Any other status leaves tdcaozuo empty.
            switch (status)
            {
                case (int)PayMentFactory.OrderStatusEnum.支付成功:
                    tdcaozuo = "<td>操作</td>";
                    divmoney.Visible = true;
                    break;
                case (int)PayMentFactory.OrderStatusEnum.已扣量:
                    tdcaozuo = "<td>操作</td>";
                    divmoney.Visible = true;
                    spangmmoney.Visible = false;
                    break;
            }
            Order mod = new Order();
            mod.Status = (PayMentFactory.OrderStatusEnum)status;
            mod.PayType = payType;
            if (txtgmid.Text != "")
            {
                // int.Parse throws FormatException on non-numeric text in txtgmid, txtmdid or
                // txtproid, and ulong.Parse does the same for the order id box when okxrorderid is
                // chosen.
                gmid = int.Parse(txtgmid.Text);
                mod.UserId = gmid;
            }
            if (txtmdid.Text != "")
            {
                mdid = int.Parse(txtmdid.Text);
                mod.MD_ID = mdid;
            }
            String username = string.Empty;
            if (txtusername.Text != "")
            {
                username = txtusername.Text.Trim();
                mod.UserName = username;
            }

            // ddlorwhere chooses which order id the text box filters by: "okxrorderid" parses it
            // as an unsigned number, and "outorderid" uses the text as is. A value of "0" or an
            // empty box adds no order id filter.
            if (ddlorwhere.Text != "0")
            {
                if (ddlorwhere.Text == "okxrorderid")
                {
                    if (txtorderid.Text.Trim() != "")
                    {
                        okxrorderid = ulong.Parse(txtorderid.Text.Trim());
                        mod.OkxrOrderId = ulong.Parse(txtorderid.Text.Trim());
                    }
                }
                else if (ddlorwhere.Text == "outorderid")
                {
                    if (txtorderid.Text.Trim() != "")
                    {
                        outorderid = txtorderid.Text.Trim();
                        mod.OutOrderId = txtorderid.Text.Trim();
                    }
                }
            }
            DateTime startTime = DateTime.Parse(StimeBox.Text.Trim());
            // One day is added to the end date, so picking the same day in both boxes covers that
            // whole day, from midnight to the next midnight.
            DateTime endTime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
            DataTable dt = null;

            // A promoter id sends the query to Get_Pro_PayList with the individual filters;
            // otherwise the Order model built above goes to OrderFactory.GetList. Both calls
            // receive the current page and a page size of 20, and fill the total count and four
            // money totals through out parameters.
            if (txtproid.Text != "")
            {
                dt = PromotionUserFactory.Get_Pro_PayList(gmid, int.Parse(txtproid.Text),
                    payType, mdid, username, okxrorderid, outorderid, PBox1.CurrentPage,
                    20, startTime, endTime, status,
                    out totalCount,
                    out totalMoney,
                    out totalMoney4, out totalMoney2, out totalMoney3);
            }
            else
            {
                dt = OrderFactory.GetList(mod, PBox1.CurrentPage, 20, startTime, endTime, status, out totalCount, out totalMoney, out totalMoney4, out totalMoney2, out totalMoney3);
            }

            //查询用户信息关系表
            DataTable dt1 = UserFactory.getusertimeall();
            dt.Columns.Add("payname");
            dt.Columns.Add("stuasname");
            dt.Columns.Add("pintaimoney");
            dt.Columns.Add("koutxt");
            dt.Columns.Add("usertime");

            PBox1.Total = totalCount;
            foreach (DataRow dr in dt.Rows)
            {
                // For status 2 orders, the order's UserId is matched against the user time table, and
                // minutes from that user's endtime to the order's CompleteTime set the link label.
                if (int.Parse(dr["Status"].ToString()) == (int)PayMentFactory.OrderStatusEnum.支付成功)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        if (dr["UserId"].ToString() == dr1["userid"].ToString())
                        {
                            DateTime endtime = DateTime.Parse(dr["CompleteTime"].ToString());
                            TimeSpan ts = endtime.Subtract(DateTime.Parse(dr1["endtime"].ToString()));
                            // gqtime is read from appSettings as a number of minutes. With gqtime
                            // set to 30, a 45-minute gap gives 扣 and a 10-minute gap gives 危险. A
                            // gap of 0 or less, or exactly 30, falls through to 不能.
                            int gqtime = int.Parse(System.Configuration.ConfigurationManager.AppSettings["gqtime"].ToString());
                            if (ts.TotalMinutes > gqtime)
                            {
                                dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=kou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">扣</a> ";
                            }
                            else if (ts.TotalMinutes > 0 & ts.TotalMinutes < gqtime)
                            {
                                dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=kou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">危险</a> ";
                            }
                            else
                            {
                                dr["koutxt"] = "<a href=\"Kou_List.aspx?action=kou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">不能</a> ";
                            }

                            //获取上级的时间如果比自己时间短不能扣除
                            if (ts.TotalMinutes > 0)
                            {
                                // When the order came after the user's endtime and the user has a
                                // parent (PID > 0) whose endtime is not before CompleteTime, the
                                // label becomes plain 不能 with no link.
                                PromotionUserInfo promotionUser = PromotionUserFactory.GetModel(int.Parse(dr1["userid"].ToString()));
                                if (promotionUser.PID > 0)
                                {
                                    string sjusertime = UserFactory.getuserendtime(promotionUser.PID);
                                    endtime = DateTime.Parse(dr["CompleteTime"].ToString());
                                    if (endtime.Subtract(DateTime.Parse(sjusertime)).TotalMinutes <= 0)
                                    {
                                        dr["koutxt"] = "不能";
                                    }
                                }
                            }
                            dr["usertime"] = dr1["endtime"].ToString();
                        }
                    }
                    // If no user time row matched, usertime is still empty, so the order is marked
                    // 无记录 and given the 扣 link.
                    if (dr["usertime"].ToString() == "")
                    {
                        dr["usertime"] = "无记录";
                        dr["koutxt"] = "<a onclick=\"return confirm('是否确定扣量？')\" href=\"Kou_List.aspx?action=kou&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">扣</a> ";
                    }
                }

                dr["stuasname"] = Enum.GetName(typeof(PayMentFactory.OrderStatusEnum), dr["Status"]);
                platformMoney = 0;
                // A paid order earns Amount × Ag_money − Amount × Pay_Price − Pro_money; for
                // example, Amount 10, Ag_money 0.8, Pay_Price 0.5 and Pro_money 1 give 8 − 5 − 1 =
                // 2. A deducted order drops the Pay_Price term (8 − 1 = 7) and gets a 还 link
                // instead. Any other status shows 0.
                if (int.Parse(dr["Status"].ToString()) == (int)PayMentFactory.OrderStatusEnum.支付成功)
                {
                    platformMoney = Convert.ToDouble(dr["Amount"]) * Convert.ToDouble(dr["Ag_money"]) - Convert.ToDouble(dr["Amount"]) * Convert.ToDouble(dr["Pay_Price"]) - Convert.ToDouble(dr["Pro_money"]);
                }
                else if (int.Parse(dr["Status"].ToString()) == (int)PayMentFactory.OrderStatusEnum.已扣量)
                {
                    platformMoney = Convert.ToDouble(dr["Amount"]) * Convert.ToDouble(dr["Ag_money"]) - Convert.ToDouble(dr["Pro_money"]);
                    dr["koutxt"] = "<a onclick=\"return confirm('是否确定退还？')\" href=\"Kou_List.aspx?action=prohuan&okxrorderid=" + dr["OkxrOrderId"].ToString() + "\">还</a>";
                }
                dr["pintaimoney"] = platformMoney.ToString();

                // The cast unboxes PayType as an int. The value 300 is shown as 短信, and any other
                // value is shown by its PayType enum name.
                if ((int)dr["PayType"] == 300)
                {
                    dr["payname"] = "短信";
                }
                else
                {
                    dr["payname"] = Enum.GetName(typeof(PayMentFactory.PayType), (int)dr["PayType"]);
                }
            }

            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();

            TotalMoney = totalMoney.ToString("f2") + "元";
            TotalMoney2 = totalMoney2.ToString("f2") + "元";
            TotalMoney3 = totalMoney3.ToString("f2") + "元";
            TotalMoney4 = totalMoney4.ToString("f2") + "元";
            TotalMoney5 = daoMoney.ToString("f2") + "元";

            DateTime yesterday = DateTime.Now;
            yesterday = yesterday.AddDays(-1);
            // Formatting yesterday as a short date and parsing it back drops the time, giving
            // yesterday's midnight. The range therefore ends at yesterday's same time of day; for
            // example, at 15:00 now it covers yesterday from 00:00 to 15:00.
            DateTime yesterdayBegin = Convert.ToDateTime(yesterday.ToShortDateString());

            // This value replaces the earlier TotalMoney5 text and has no 元 suffix.
            TotalMoney5 = PromotionUserFactory.GetYesterdayMoney(yesterdayBegin, DateTime.Now.AddDays(-1)).ToString("f2");

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The search button resets the pager to page 0 so that new filters start on the first
            // page, while Spliter_Click keeps PBox1's current page.
            this.PBox1.CurrentPage = 0;
            BindData();
        }

        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindData();
        }


    }
}

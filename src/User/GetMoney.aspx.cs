/*
 * Shows the signed-in user's balance and lets them ask for a withdrawal. Page_Load reads the
 * balance from ADUser and adds any amount still being processed from PayFactory. It turns the form
 * off when a PayList row already exists for today, or when the balance is below the MixPayMoney
 * setting. On click, the balance is read again and the amount typed in is checked. A PayList
 * record with status 0 is inserted first, and only then is the balance reduced by a conditional
 * UPDATE. If that UPDATE changes no row, the record is set to status 2.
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
using AdUnion.Web;

namespace WebPay.User
{
    public partial class GetMoney : AdUnion.Web.UserBasePage
    {
        /// <summary>
        /// Raw text of the MixPayMoney setting; the checks below read the setting again with
        /// int.Parse and do not use this field.
        /// </summary>
        public string minmoney = System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"];

        protected void Page_Load(object sender, EventArgs e)
        {
            // ISNULL turns a NULL balance into 0; decimal.Parse throws if the returned text is not
            // a number.
            decimal myMoney = decimal.Parse(OKXR.Common.Database.ExecuteScalarToStr(System.Data.CommandType.Text, "SELECT ISNULL([Money],0) FROM ADUser WHERE ID=" + UserId));

            // "c2" formats with the current culture's currency symbol and two decimals, so 12.5
            // shows as 12.50 with that symbol.
            MyMoneyLabel.Text = myMoney.ToString("c2");
            decimal paym = AdUnion.Web.PayFactory.Getpayingmoney(UserId);
            // The note about money being processed is added only when the pending amount is
            // positive.
            if (paym > 0)
            {
                MyMoneyLabel.Text += "，其中有" + paym.ToString("c2") + "正在提现处理中。";
            }

            // DATEDIFF in days equal to 0 matches rows whose AddTime falls on the database
            // server's current calendar day, so a request made at 23:59 blocks only until
            // midnight.
            string checknewpay = "SELECT [ID] FROM [dbo].[PayList] where uid = " + UserId + " and DATEDIFF(dd,AddTime,getdate())=0";
            // Any row counts here, including a record later set to status 2, because the query has
            // no status filter.
            if (OKXR.Common.Database.ExecuteScalar(CommandType.Text, checknewpay) != null)
            {
                GetMoneyBox.Visible = false;
                GetmoneyButton.Enabled = false;
                GetmoneyButton.Text = "您今天已有提现记录。";
                Label1.Text = "对不起每天只能提现一次...";
            }
            else if (myMoney < int.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"]))
            {
                GetMoneyBox.Visible = false;
                GetmoneyButton.Enabled = false;
                GetmoneyButton.Text = "余额不足以提现";
                Label1.Text = "您的帐户余额未达到提现最低标准，请稍候再试...";
            }


        }
        protected void GetmoneyButton_Click(object sender, EventArgs e)
        {
            // The balance is read again on postback because the value from Page_Load was local and
            // may have changed since then.
            decimal myMoney = decimal.Parse(OKXR.Common.Database.ExecuteScalarToStr(System.Data.CommandType.Text, "SELECT ISNULL([Money],0) FROM ADUser WHERE ID=" + UserId));
            decimal getMoney;
            try
            {
                // Empty or non-numeric input makes Decimal.Parse throw; the catch turns that into
                // an error message.
                getMoney = Decimal.Parse(GetMoneyBox.Text.Trim());
            }
            catch
            {
                errLabel.Text = "错误：输入提现金额错误！";
                return;
            }

            // Example: a balance of 80 and a request of 100 skip this block and show the error for
            // exceeding the balance.
            if (myMoney >= getMoney)
            {
                // The minimum is parsed as an int, so a non-integer setting throws FormatException
                // here.
                if (myMoney < int.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"]))
                {
                    errLabel.Text = "错误：余额不足以提现！";
                    return;
                }
                else if (getMoney <= 0)
                {
                    errLabel.Text = "错误：提现金额必须大于零！";
                    return;
                }
                else if (myMoney >= int.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"]))
                {
                    PayListInfo pi = new PayListInfo();
                    pi.AddTime = System.DateTime.Now;
                    pi.Money = getMoney;
                    pi.Status = 0;
                    pi.Uid = UserId;
                    pi.PayTime = System.DateTime.Now;
                    // Add returns the new record ID; when it is not positive, no deduction happens
                    // and no message is shown.
                    pi.ID = PayFactory.Add(pi);
                    if (pi.ID > 0)
                    {
                        // The WHERE clause [Money]>=@Money deducts only if the balance still
                        // covers the amount at the moment of the update, so zero rows affected
                        // means the money is no longer there.
                        if (OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, "UPDATE ADUser SET [Money]=[Money]-@Money WHERE ID=@ID AND [Money]>=@Money",
                            OKXR.Common.Database.MakeInParam("@Money", SqlDbType.Decimal, 9, pi.Money), OKXR.Common.Database.MakeInParam("@ID", SqlDbType.Int, 4, pi.Uid)) == 0)
                        {
                            pi.Status = 2;

                            PayFactory.Update(pi);
                            errLabel.Text = "申请提现失败！请稍后重试。";
                            return;
                        }

                        // The input and button are hidden so the same page cannot submit a second
                        // request.
                        GetMoneyBox.Visible = false;
                        GetmoneyButton.Visible = false;
                        Label1.Text = "";
                        errLabel.Text = "申请成功！我们将在改成24小时内处理您的申请。";
                    }
                }

            }
            else
            {
                errLabel.Text = "错误：提现金额超过了帐户余额！";
            }
        }
    }
}

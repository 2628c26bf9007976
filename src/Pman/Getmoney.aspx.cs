/*
 * Lets the signed-in user request a withdrawal. Page_Load reads the account's Money from ADUser,
 * shows it together with any amount already in progress from PayFactory.Getpayingmoney, and
 * disables the form when the free balance is below the MixPayMoney setting. The click handler
 * recomputes the free balance, validates the amount and adds a PayListInfo request with status 0
 * through PayFactory.Add.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Configuration;

using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Pman
{
    public partial class GetMoney : PUserBasepage
    {
        protected HtmlForm form1;
        protected Label MyMoneyLabel;
        protected TextBox GetMoneyBox;
        protected Label Label1;
        protected Button GetmoneyButton;
        protected Label errLabel;
        protected HiddenField txbox;

        /// <summary>
        /// This is read when the page object is created, so a missing MixPayMoney key makes page
        /// construction throw.
        /// </summary>
        public string minmoney = System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // ISNULL turns a null Money into 0. The c2 format shows the value as currency with two
            // decimals in the current culture.
            decimal mymoney = Decimal.Parse(Database.ExecuteScalarToStr(System.Data.CommandType.Text, "SELECT ISNULL([Money],0) FROM ADUser WHERE ID=" + UserId));
            MyMoneyLabel.Text = mymoney.ToString("c2");
            decimal yrmoney = PayFactory.Getpayingmoney(UserId);
            if (yrmoney > 0)
            {
                MyMoneyLabel.Text = MyMoneyLabel.Text + "，其中有" + yrmoney.ToString("c2") + "正在提现处理中。";
            }
            // The free balance is Money minus the amount in progress. With Money 150, 60 in
            // progress and a minimum of 100, the free balance of 90 is below the minimum and the
            // form is switched off.
            if (mymoney - yrmoney < Int32.Parse(WebConfigurationManager.AppSettings["MixPayMoney"]))
            {
                GetMoneyBox.Visible = false;
                GetmoneyButton.Enabled = false;
                GetmoneyButton.Text = "余额不足以提现";
                Label1.Text = "您的帐户余额未达到提现最低标准，请稍候再试...";
            }
        }

        protected void GetmoneyButton_Click(object sender, EventArgs e)
        {
            // The balance is recomputed on click so that a request added since the page was shown
            // is also counted.
            decimal mymoney = Decimal.Parse(Database.ExecuteScalarToStr(System.Data.CommandType.Text, "SELECT ISNULL([Money],0) FROM ADUser WHERE ID=" + UserId)) - PayFactory.Getpayingmoney(UserId);
            decimal gotMoney;

            try
            {
                // Any text that decimal.Parse rejects ends the handler with an error, and no
                // request is added.
                gotMoney = decimal.Parse(GetMoneyBox.Text.Trim());
            }
            catch
            {
                errLabel.Text = "错误：输入提现金额错误！";
                return;
            }
            

            // The checks run in this order: the amount against the free balance, the free balance
            // against the minimum, then the amount against zero.
            if (mymoney >= gotMoney)
            {
                

                if (mymoney < Int32.Parse(WebConfigurationManager.AppSettings["MixPayMoney"]))
                {
                    errLabel.Text = "错误：余额不足以提现！";
                }
                else if (gotMoney <= 0)
                {
                    errLabel.Text = "错误：提现金额必须大于零！";
                }

                else
                {
                    // This test is strict. With a free balance exactly equal to the minimum, the
                    // earlier check passes but this one does not, so no request is added and no
                    // message is set.
                    if (mymoney > Int32.Parse(WebConfigurationManager.AppSettings["MixPayMoney"]))
                    {

                        PayListInfo info = new PayListInfo();
                        info.AddTime = DateTime.Now;
                        info.Money = gotMoney;
                        info.Status = 0;
                        info.Uid = UserId;
                        info.PayTime = DateTime.Now;
                        // Add returns the new ID. Only a positive ID hides the form and shows the
                        // success text.
                        info.ID = PayFactory.Add(info);
                        if (info.ID > 0)
                        {
                            GetMoneyBox.Visible = false;
                            GetmoneyButton.Visible = false;
                            Label1.Text = "";
                            errLabel.Text = "申请成功！我们将在改成24小时内处理您的申请。";
                        }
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

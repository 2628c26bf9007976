/*
 * Admin payout detail. On every load it reads the payout record named by the ID query value and
 * its user's account, shows amounts and bank details, and locks the form unless the record is in
 * the approved state. The pay button reloads the record. Only if it is still approved does it take
 * tax and charges from the form, stamp the pay time, set the settled state through
 * PayFactory.Update, and return to PayMoney.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
namespace WebPay.Manage
{
    public class PayMoneyInfo : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label UidLabel;
        protected System.Web.UI.WebControls.Label UserNameLabel;
        protected System.Web.UI.WebControls.Label MoneyLabel;
        protected System.Web.UI.WebControls.Label PayeeNameLabel;
        protected System.Web.UI.WebControls.Label PayeeaddressLabel;
        protected System.Web.UI.WebControls.Label BankLabel;
        protected System.Web.UI.WebControls.Label AccountLabel;
        protected System.Web.UI.WebControls.Label UserStatusLabel;
        protected System.Web.UI.WebControls.Label AddTimeLabel;
        protected System.Web.UI.WebControls.Label PayMoneyLabel;
        protected System.Web.UI.WebControls.TextBox TaxBox;
        protected System.Web.UI.WebControls.TextBox ChargesBox;
        protected System.Web.UI.WebControls.Button PaymoneyButton;
        protected System.Web.UI.WebControls.Label errLabel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Encrypt.PayTimeout()) { Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>"); return; }
            // Admin level 1 is the only level passed to the check.
            Admin.chkAdmin(new int[] { 1 });

            int ID = OKXR.Common.OKXRRequest.GetInt("ID", 0);
            if (ID >0)
            {
                PayListInfo plinfo = PayFactory.GetModel(ID);
                PayMoneyLabel.Text = plinfo.Money.ToString("c2");
                AddTimeLabel.Text = plinfo.AddTime.ToString();
                // Charges is filled only on first load, so an edited value survives the postback
                // while every label is refreshed.
                if (!IsPostBack) ChargesBox.Text = plinfo.Charges.ToString();
                UserInfo uinfo = UserFactory.GetUserInfoById(plinfo.Uid);
                UidLabel.Text = uinfo.ID.ToString();
                UserNameLabel.Text = uinfo.UserName;
                MoneyLabel.Text = uinfo.Money.ToString("c2");
                PayeeNameLabel.Text = uinfo.PayeeName;
                PayeeaddressLabel.Text = uinfo.Bank_Address;
                AccountLabel.Text = uinfo.Account;
                BankLabel.Text = uinfo.PayeeBank;
                UserStatusLabel.Text = Enum.GetName(typeof(UserStatusEnum), uinfo.Status);
                // Any status other than 审核通过 (approved) disables both inputs and shows the button
                // as 已支付 (paid).
                if (plinfo.Status != (int)PayStatus.审核通过)
                {
                    TaxBox.Enabled = false;
                    TaxBox.ReadOnly = true;
                    ChargesBox.Enabled = false;
                    ChargesBox.ReadOnly = true;
                    PaymoneyButton.Text = "已支付";
                    PaymoneyButton.Enabled = false;
                }
            }
        }

        protected void PaymoneyButton_Click(object sender, EventArgs e)
        {
            PayListInfo plinfo = PayFactory.GetModel(OKXR.Common.OKXRRequest.GetInt("ID", 0));
            // Status is checked again from the database at click time, so a record that has left
            // the approved state since the page was shown is not settled.
            if (plinfo.Status != (int)PayStatus.审核通过)
            {
                Response.Redirect("PayMoney.aspx");
            }
            else
            {
                // Both boxes must hold decimals, or decimal.Parse throws before anything is saved.
                decimal tax = decimal.Parse(TaxBox.Text.Trim());
                decimal charges = decimal.Parse(ChargesBox.Text.Trim());

                plinfo.PayTime = DateTime.Now;
                plinfo.Tax = tax;
                plinfo.Charges = charges;
                plinfo.Status = (int)PayStatus.结算成功;
                // If the update reports failure, the status is set back to approved and the record
                // is saved again, still carrying the new tax, charges and pay time.
                if (!AdUnion.Web.PayFactory.Update(plinfo))
                {
                    plinfo.Status = (int)PayStatus.审核通过;
                    AdUnion.Web.PayFactory.Update(plinfo);
                }
                Response.Redirect("PayMoney.aspx");
            }
        }
    }
}

/*
 * Shows one downline user to the agent who owns them, and saves the agent's edits. Both the first
 * display and the save require the user's promotion record to have PID equal to the logged-in
 * UserId. Page_Load fills the form, a VIP list built from price types and a status list.
 * Button1_Click reads the ID back from UserIDLabel and writes every field through
 * UserFactory.UpdateUserInfo.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using OKXR.Common;
using OKXR.Utils;
using OKXR.Payment;
using System.Data;

namespace WebPay.Pman
{
    public class ViewUser : AdUnion.Web.PUserBasepage
    {
        protected HtmlForm form1;
        protected Label UserIDLabel;
        protected TextBox UserNameBox;
        protected TextBox EmailBox;
        protected TextBox QQBox;
        protected TextBox TELBox;
        protected TextBox PayeeNameBox;
        protected TextBox BankBox;
        protected TextBox AccountBox;
        protected TextBox CPSDrateBox;
        protected DropDownList ddlvip;
        protected Label lbjifen;
        protected DropDownList UserStatusList;
        protected Label MoneyLabel;
        protected Button Button1;
        protected Label RegTimeLabel;
        protected Label LastLoginIPLabel;
        protected Label LastLoginTimeLabel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or zero ID, or a user owned by another agent, leaves the form empty.
                if (OKXRRequest.GetInt("ID", 0) > 0 && AdUnion.Web.PromotionUserFactory.GetModel(OKXRRequest.GetInt("ID", 0)).PID == UserId)
                {
                    //用于不可编辑.
                    AccountBox.Enabled = false;
                    PayeeNameBox.Enabled = false;
                    BankBox.Enabled = false;
                    UserNameBox.Enabled = false;

                    AdUnion.Web.UserInfo info = AdUnion.Web.UserFactory.GetUserInfoById(OKXRRequest.GetInt("ID", 0));

                    UserIDLabel.Text = info.ID.ToString();
                    UserNameBox.Text = info.UserName;
                    EmailBox.Text = info.Email;
                    QQBox.Text = info.QQ;
                    TELBox.Text = info.Tel;
                    PayeeNameBox.Text = info.PayeeName;
                    AccountBox.Text = info.Account;
                    BankBox.Text = info.PayeeBank;
                    CPSDrateBox.Text = info.CPSDrate.ToString();

                    RegTimeLabel.Text = info.RegTime.ToString();
                    LastLoginIPLabel.Text = info.LastLoginIp;
                    LastLoginTimeLabel.Text = info.LastLoginTime.ToString();
                    // "c2" formats the balance as currency with two decimals in the current
                    // culture.
                    MoneyLabel.Text = info.Money.ToString("c2");
                    lbjifen.Text = info.Integral.ToString();

                   #region 绑定下拉框漏单配置
                    Pay_PriceFactory pri = new Pay_PriceFactory();
                    // Only price types 0 to 4 are listed; each becomes an item with the pay name
                    // as text and the type number as value.
                    DataTable dt_pri = pri.GetList("Pri_Type >=0 and Pri_Type<5").Tables[0];

                    foreach (DataRow drpri in dt_pri.Rows)
                    {
                        ddlvip.Items.Add(new ListItem(
                            drpri["Pay_Name"].ToString(),
                            drpri["Pri_Type"].ToString()));
                    }
                    // The user's Member_Type must be one of the listed types, since FindByValue
                    // returns null when no item has that value.
                    ddlvip.Items.FindByValue(info.Member_Type.ToString()).Selected = true;
                    #endregion

                    // Adds one item per enum number, with its text looked up by the same number in
                    // UserStatusEnum.
                    foreach (int v in Enum.GetValues(typeof(AdUnion.Web.CPS.FillMoneyStatusEnum)))
                    {
                        UserStatusList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.UserStatusEnum), v), v.ToString()));
                    }
                    UserStatusList.Items.FindByValue(info.Status.ToString()).Selected = true;
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // UserIDLabel keeps its text through view state, so it carries the ID set on first
            // display. Ownership is checked again because the postback is a separate request; on a
            // mismatch the method returns with no save and no message.
            AdUnion.Web.UserInfo info = AdUnion.Web.UserFactory.GetUserInfoById(int.Parse(UserIDLabel.Text));
            if (AdUnion.Web.PromotionUserFactory.GetModel(info.ID).PID != UserId)
                return;

            // Disabled boxes are not posted back and keep the values loaded on first display, so
            // account, payee, bank and user name are written back unchanged.
            info.Account = AccountBox.Text.Trim();
            // int.Parse throws if the rate box does not hold a whole number.
            info.CPSDrate = int.Parse(CPSDrateBox.Text.Trim());
            info.Email = EmailBox.Text.Trim().ToLower();
            info.PayeeBank = BankBox.Text.Trim();
            info.PayeeName = PayeeNameBox.Text.Trim();
            info.QQ = QQBox.Text.Trim();
            info.Status = int.Parse(UserStatusList.SelectedValue);
            info.Tel = TELBox.Text.Trim();
            info.UserName = UserNameBox.Text.Trim();
            info.Member_Type = int.Parse(ddlvip.SelectedValue);


            AdUnion.Web.UserFactory.UpdateUserInfo(info);

            MessageObject.Show("保存成功");
        }
    }
}

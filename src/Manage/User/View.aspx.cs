/*
 * Admin page that shows one merchant's record, lets an administrator edit it, and keeps the
 * merchant's link to a proxy account in PromotionUser. Page_Load fills the form only on the first
 * request that carries an ID. Button1_Click reads the ID back from UserIDLabel, reloads the
 * record, overwrites it from the form and saves it. The proxy box holds a fixed no-proxy text when
 * there is no link, and the save treats that text, an empty box and a user name differently before
 * it writes the log.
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
using OKXR.Common;
using OKXR.Payment;
using OKXR.Utils;
namespace WebPay.Manage.User
{
	public partial class ViewUser : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// When Encrypt.PayTimeout returns false, only an expiry alert is written and nothing
			// is loaded.
			if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                Admin.chkAdmin(new int[] { 0 });
				// Loading only on the first request keeps posted edits from being overwritten by
				// the stored values.
				if (!IsPostBack && OKXRRequest.GetInt("ID", 0) > 0)
				{
					int id = OKXRRequest.GetInt("ID", 0);
					UserInfo _user = AdUnion.Web.UserFactory.GetUserInfoById(id);
					UserIDLabel.Text = _user.ID.ToString();
					UserNameBox.Text = _user.UserName;
					EmailBox.Text = _user.Email;
					QQBox.Text = _user.QQ;
					TELBox.Text = _user.Tel;
					PayeeNameBox.Text = _user.PayeeName;
					AccountBox.Text = _user.Account;
					BankBox.Text = _user.PayeeBank;
					this.txtbankaddress.Text = _user.Bank_Address;
					CPSDrateBox.Text = _user.CPSDrate.ToString();
					RegTimeLabel.Text = _user.RegTime.ToString();
					LastLoginIPLabel.Text = _user.LastLoginIp;
					LastLoginTimeLabel.Text = _user.LastLoginTime.ToString();
					MoneyLabel.Text = _user.Money.ToString("c2");
					this.lbjifen.Text = _user.Integral.ToString();
					OKXR.Payment.Pay_PriceFactory pp = new OKXR.Payment.Pay_PriceFactory();
					DataTable dt = null;
					// Users in group 2 are offered price types of 100 and above; everyone else
					// gets types 0 through 99.
					if (_user.U_Group == 2)
					{
						dt = pp.GetList("Pri_Type >=100").Tables[0];
					}
					else
					{
						dt = pp.GetList("Pri_Type >=0 and Pri_Type<100").Tables[0];
					}
					foreach (DataRow dr in dt.Rows)
					{
						ddlvip.Items.Add(new ListItem(dr["Pay_Name"].ToString(), dr["Pri_Type"].ToString()));
					}
					// FindByValue returns null when the stored member type is not in the list.
					// Setting Selected on null throws, so the catch selects the first type of the
					// user's range instead, 100 or 0.
					try
					{
						ddlvip.Items.FindByValue(_user.Member_Type.ToString()).Selected = true;
					}
					catch
					{
                        ddlvip.Items.FindByValue(_user.U_Group == 2 ? "100" : "0").Selected = true;
					}
					// Item values come from CPS.FillMoneyStatusEnum, and each label is the
					// UserStatusEnum name with the same number.
					foreach (int status in Enum.GetValues(typeof(CPS.FillMoneyStatusEnum)))
					{
						UserStatusList.Items.Add(new ListItem(Enum.GetName(typeof(UserStatusEnum), status), status.ToString()));
					}
					UserStatusList.Items.FindByValue(_user.Status.ToString()).Selected = true;
                    // Finds the ADUser whose ID is the PID of this merchant's PromotionUser row.
                    // Only exactly one match fills the box; no match or several matches show the
                    // no-proxy text.
                    DataTable proxyTable = OKXR.Common.Database.ExecuteDataset(CommandType.Text, "SELECT ADUser.* FROM ADUser inner join PromotionUser on ADUser.ID = PromotionUser.PID where regid = " + id).Tables[0];
					if (proxyTable.Rows.Count == 1)
					{
						this.txtproxy.Text = proxyTable.Rows[0]["UserName"].ToString();
					}
					else
					{
						this.txtproxy.Text = "无代理商";
					}
				}
			}
		}
		protected void Button1_Click(object sender, EventArgs e)
		{
			// The record is reloaded by this ID, and only the fields below replace stored values
			// before UpdateUserInfo.
			int id = int.Parse(UserIDLabel.Text);
			UserInfo _user = AdUnion.Web.UserFactory.GetUserInfoById(id);
			_user.Account = AccountBox.Text.Trim();
			_user.CPSDrate = int.Parse(CPSDrateBox.Text.Trim());
			_user.Email = EmailBox.Text.Trim().ToLower();
			_user.PayeeBank = BankBox.Text.Trim();
			_user.PayeeName = PayeeNameBox.Text.Trim();
			_user.Bank_Address = this.txtbankaddress.Text;
			_user.QQ = QQBox.Text.Trim();
			_user.Status = int.Parse(UserStatusList.SelectedValue);
			_user.Tel = TELBox.Text.Trim();
			_user.UserName = UserNameBox.Text.Trim();
            _user.Member_Type = int.Parse(ddlvip.SelectedValue);
			// A blank password box keeps the stored hash; otherwise the trimmed input is hashed.
			if (this.txtPwd.Text != "")
			{
				_user.Password = OKXR.Common.Utils.MD5(this.txtPwd.Text.Trim());
			}
            AdUnion.Web.UserFactory.UpdateUserInfo(_user);
            // The no-proxy text leaves PromotionUser untouched. An empty box removes the link. Any
            // other text is looked up as a proxy user name.
            if (this.txtproxy.Text.Trim() != "无代理商")
            {
                try
                {
                    if (this.txtproxy.Text.Trim() == "")
                    {
                        OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, "delete PromotionUser where RegId=" + _user.ID);
                    }
                    else
                    {
                        // This is non-null when the merchant already has a PromotionUser row.
                        object promotedRegId = OKXR.Common.Database.ExecuteScalar(CommandType.Text, "SELECT PromotionUser.RegId FROM ADUser inner join PromotionUser on ADUser.ID = PromotionUser.RegId where regid = " + id);
                        System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[]
                        {
                            OKXR.Common.Database.MakeInParam("@username", SqlDbType.NVarChar, 50, this.txtproxy.Text.Trim())
                        };
                        // Only group 2 users qualify as proxies. An unknown name gives null, and
                        // the link is left unchanged.
                        object proxyId = OKXR.Common.Database.ExecuteScalar(CommandType.Text, "select ADUser.ID from ADUser  where username=@username and U_Group=2", parms);
                        if (promotedRegId != null)
                        {
                            if (proxyId != null)
                            {
                                OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, "update PromotionUser set PID = " + Convert.ToInt32(proxyId) + " where RegId=" + _user.ID);
                            }
                        }
                        else
                        {
                            if (proxyId != null)
                            {
                                // With no existing link, a new one is created with price 0.5 and
                                // status 1.
                                PromotionUserInfo pui = new PromotionUserInfo();
                                pui.RegId = _user.ID;
                                pui.PID = Convert.ToInt32(proxyId);
                                pui.Prices = 0.5m;
                                pui.P_Status = 1;
                                pui.P_Time = System.DateTime.Now;
                                AdUnion.Web.PromotionUserFactory.Add_PU(pui);
                            }
                        }
                    }
                }
                catch
                {
                    // A database error here skips the log entry, although UpdateUserInfo has
                    // already saved the record.
                    MessageObject.Show("代理商保存失败");
                    return;
                }
            }
            //记录系统日志
            OKXR.Payment.BaseFactory.WriteLogs("管理修改用户信息", "userupdate", "UserFactory=" + _user.PayeeName + ":修改者:" + Session["manageusername"] + "", "");
            MessageObject.Show("保存成功");
		}
	}
}

/*
 * Lets the owner of a partition send game currency to a player account by hand. The send action on
 * a first load fills the pay-type drop-down with one item per PayType, and each item's value is
 * ratio,type taken from the record's MD_Pay. BtnSend_Click works out the amount from the money and
 * the bonus percent, builds a message whose layout depends on MD_Type, and sends it to the
 * partition's IP and port with TCPserver.SendConfig. A successful send is recorded through
 * sendmsg, and in both outcomes the message is logged with the passwords blanked out.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OKXR.Common;
using OKXR.Payment;
using AdUnion.Web;
using OKXR.Utils;
using System.Text;
using System.Data.SqlClient;
using AdUnion;

namespace WebPay.User
{
    public class ResultVCurrency : UserBasePage
    {
        protected HtmlForm form1;
        protected TextBox txtmdname;
        protected DropDownList ddlpayType;
        protected TextBox txtBiLi;
        protected TextBox TxtUser;
        protected TextBox TxtMoney;
        protected Button BtnSend;
        public static string b;
        public static string e;
        public static string s;
        public static string u;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && OKXRRequest.GetString("action") == "send")
            {
                MirDivisionInfo GameInfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                // The one-argument Redirect ends the response, so another user's partition is
                // never shown.
                if (GameInfo.GM_ID != UserId)
                {
                    Response.Redirect("MirDivisionManage.aspx");
                }
                txtmdname.Text = GameInfo.MD_Name;
                ddlpayType.Items.Clear();
                ddlpayType.Attributes.Add("onchange", "selectValue()");
                // The placeholder item's value 0 has no comma; see the parsing of the selected
                // value in BtnSend_Click.
                ddlpayType.Items.Add(new ListItem("请选择赠送比例", "0"));
                string StrPay = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0)).MD_Pay;
                string[] paylist = StrPay.Split('|');
                // Each item's value is ratio,type, for example 10,3; a type with no MD_Pay entry
                // gets an empty ratio and the value ,3.
                foreach (int item in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                    string bl = string.Empty;
                    foreach (string pay in paylist)
                    {
                        if (int.Parse(pay.Split(',')[0]) == item)
                        {
                            var par = pay.Split(',')[1];
                            bl = pay.Split(',')[2];
                            var cks = pay.Split(',')[3];
                        }
                    }

                    // The item text is the enum member's name.
                    string paytype = Enum.GetName(typeof(PayMentFactory.PayType), item);
                    ddlpayType.Items.Add(new ListItem(paytype, bl + "," + item));
                }
            }
        }

        protected void BtnSend_Click(object sender, EventArgs e)
        {
            // All three inputs must be filled, otherwise only the error message is shown.
            if (TxtUser.Text != "" && txtBiLi.Text != "" && TxtMoney.Text != "")
            {
                MirDivisionInfo GameInfo = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));
                if (GameInfo.GM_ID != UserId)
                {
                    Response.Redirect("MirDivisionManage.aspx");
                }
                double gold = 0;
                try
                {

                    // gold = money × (1 + percent / 100), for example money 100 and percent 10
                    // give 100 + 100 × 10 × 0.01 = 110; 1.0/100 keeps the maths in floating point,
                    // and non-numeric input ends in the catch.
                    gold = (Convert.ToInt32(TxtMoney.Text) + Convert.ToInt32(TxtMoney.Text) * Convert.ToInt32(txtBiLi.Text) * (1.0 / 100));
                }
                catch (Exception)
                {
                    MessageObject.Show("err");
                    return;
                }
                string payvalue = string.Empty;
                string dbpass = string.Empty;
                // MD_Type chooses the message layout, and for any type not listed here payvalue
                // stays empty.
                switch (GameInfo.MD_Type.Trim().ToLower())
                {
                    case "cq":
                    case "cs":
                        // cq and cs send gold with one decimal place and do not scale it by
                        // MD_Bili.
                        payvalue = "Pay," + GameInfo.MD_Envir + "," + GameInfo.MD_PassWord + "," + this.TxtUser.Text + "," + gold.ToString("f1") + ",2," + this.TxtUser.Text + "  手工充值:" + TxtMoney.Text;
                        break;
                    case "au":
                        // au multiplies gold by MD_Bili, for example 110 × 10 = 1100, and joins
                        // MD_XY and MD_BZ with no separator.
                        gold = gold * GameInfo.MD_Bili;
                        payvalue = "Pay," + GameInfo.MD_PassWord + "," + GameInfo.MD_XY + GameInfo.MD_BZ + "," + GameInfo.MD_Envir + "," + this.TxtUser.Text + "," + gold + ",2," + this.TxtUser.Text + "  手工充值:" + TxtMoney.Text;
                        break;
                    case "moyu":
                        // moyu sends pipe-separated sections that include the database details
                        // stored for this sid; dbpass is kept so it can be blanked from the log
                        // below.
                        var sqlobj = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));
                        dbpass = sqlobj.dbpass;
                        GameModel game = new GameModel();
                        game = GameModelFactory.GetModelbybs(GameInfo.MD_Type);
                        // Here gold is not scaled, and MD_Bili is sent as a separate field
                        // instead.
                        string payvalue2 = "Pay|" + GameInfo.MD_PassWord + "|" + GameInfo.MD_Type + "|" + GameInfo.MD_IP + "," + this.TxtUser.Text + "," + gold + ",2," + this.TxtUser.Text + "  手工充值:" + TxtMoney.Text + "," + GameInfo.MD_Bili + "|";
                        payvalue = payvalue2 + sqlobj.dbname + "," + sqlobj.dbmoneyname + "|" + sqlobj.dbport + "|" + sqlobj.dbuser + "|" + sqlobj.dbpass + "|" + sqlobj.sqltype + "|" + sqlobj.sqlquery;
                        break;
                    case "zx":
                    case "mir3":
                        // zx and mir3 scale gold by MD_Bili the same way au does.
                        gold = gold * GameInfo.MD_Bili;
                        var sqlobj2 = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));

                        GameModel game2 = new GameModel();
                        game2 = GameModelFactory.GetModelbybs(GameInfo.MD_Type);
                        string payvalue3 = "Pay," + GameInfo.MD_PassWord + "," + GameInfo.MD_Envir + ",";
                        payvalue = payvalue3 + this.TxtUser.Text + "," + gold + ",2," + this.TxtUser.Text + "  手工充值:" + TxtMoney.Text;
                        break;
                }
                    
                string er = TCPserver.SendConfig(GameInfo.MD_IP, int.Parse(GameInfo.MD_Port), payvalue);
                if (er == "-1")
                {
                    MessageObject.Show("发送失败，与服务器连接失败!" + GameInfo.MD_IP + "账号:" + TxtUser.Text);
                }
                else
                {
                    // Runs only after a send that did not return -1; the pay type is the part
                    // after the comma, so 10,3 gives 3, and the placeholder 0 gives IndexOf -1, so
                    // Substring(0) parses as 0.
                    TCPserver.sendmsg(this.TxtUser.Text, OKXRRequest.GetInt("sid", 0), Convert.ToDecimal(TxtMoney.Text), payvalue, int.Parse(ddlpayType.SelectedValue.Substring(ddlpayType.SelectedValue.IndexOf(',') + 1)), this.UserId);
                    MessageObject.Show("发送成功!" + GameInfo.MD_IP + "账号:" + TxtUser.Text);
                }
                var send = GameInfo.MD_IP + "," + int.Parse(GameInfo.MD_Port) + "," + payvalue;
                // The partition password and any database password are removed from the text
                // before it is written to the log.
                string logsend = send.Replace(GameInfo.MD_PassWord, "");
                if (!string.IsNullOrEmpty(dbpass))
                {
                    logsend = logsend.Replace(dbpass, "");
                }
                if (er == "-1")
                {
                    BaseFactory.WriteLogs("发送元宝失败", "TCPserver.SendConfig", "SendConfig=" + logsend, "");
                }
                else
                {
                    BaseFactory.WriteLogs("发送元宝成功", "TCPserver.SendConfig", "SendConfig=" + logsend, "");
                }
            }
            else
            {
                MessageObject.Show("账户或者金额为空!" + TxtUser.Text + txtBiLi.Text);
            }
        }
    }
}

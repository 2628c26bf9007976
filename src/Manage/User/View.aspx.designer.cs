namespace WebPay.Manage.User
{
    public partial class ViewUser
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label UserIDLabel;
        protected System.Web.UI.WebControls.Label RegTimeLabel;
        protected System.Web.UI.WebControls.Label LastLoginIPLabel;
        protected System.Web.UI.WebControls.Label LastLoginTimeLabel;
        protected System.Web.UI.WebControls.Label MoneyLabel;
        protected System.Web.UI.WebControls.Label lbjifen;
        protected System.Web.UI.WebControls.TextBox UserNameBox;
        protected System.Web.UI.WebControls.TextBox EmailBox;
        protected System.Web.UI.WebControls.TextBox QQBox;
        protected System.Web.UI.WebControls.TextBox TELBox;
        protected System.Web.UI.WebControls.TextBox PayeeNameBox;
        protected System.Web.UI.WebControls.TextBox AccountBox;
        protected System.Web.UI.WebControls.TextBox BankBox;
        protected System.Web.UI.WebControls.TextBox txtbankaddress;
        protected System.Web.UI.WebControls.TextBox CPSDrateBox;
        protected System.Web.UI.WebControls.TextBox txtproxy;
        protected System.Web.UI.WebControls.TextBox txtPwd;
        protected System.Web.UI.WebControls.DropDownList ddlvip;
        protected System.Web.UI.WebControls.DropDownList UserStatusList;
        protected System.Web.UI.WebControls.Button Button1;
    }
}

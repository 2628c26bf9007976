namespace WebPay.User
{
    public partial class GetMoney
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label MyMoneyLabel;
        protected global::System.Web.UI.WebControls.TextBox GetMoneyBox;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Button GetmoneyButton;
        protected global::System.Web.UI.WebControls.Label errLabel;
        protected global::System.Web.UI.WebControls.HiddenField txbox;
    }
}

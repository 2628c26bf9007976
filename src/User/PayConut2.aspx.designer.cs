namespace WebPay.User
{
    public partial class PayConut2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.WebControls.TextBox StimeBox;
        protected global::System.Web.UI.WebControls.TextBox txtEndtime;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}

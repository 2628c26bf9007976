namespace WebPay.User
{
    public partial class PieConut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.WebControls.TextBox StimeBox;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}

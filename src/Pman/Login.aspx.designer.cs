namespace WebPay.Pman
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

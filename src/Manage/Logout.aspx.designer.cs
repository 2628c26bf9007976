namespace WebPay.Manage
{
    public partial class Logout
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

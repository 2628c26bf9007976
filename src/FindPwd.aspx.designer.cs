namespace WebPay
{
    public partial class FindPwd
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}

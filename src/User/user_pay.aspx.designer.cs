namespace WebPay.User
{
    public partial class PayLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
        protected global::OKXR.Common.SpliterBox.PBox PBox1;
    }
}

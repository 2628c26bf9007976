namespace WebPay.Controls
{
    public partial class gg
    {
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}

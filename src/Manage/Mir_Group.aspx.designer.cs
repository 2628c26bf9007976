namespace WebPay.Manage
{
    public partial class Mir_Group
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}

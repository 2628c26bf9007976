namespace WebPay.Manage
{
    public partial class ChangePassWord
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
    }
}

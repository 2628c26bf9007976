namespace WebPay.User.game
{
    public partial class MoyuList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlmgroup;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkIsShow;
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
        protected global::System.Web.UI.WebControls.Button btnsort;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}

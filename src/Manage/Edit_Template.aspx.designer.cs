namespace WebPay.Manage
{
    public partial class Edit_Template
    {
        protected System.Web.UI.HtmlControls.HtmlForm myForm;
        protected System.Web.UI.HtmlControls.HtmlGenericControl msg_update;
        protected System.Web.UI.HtmlControls.HtmlSelect Charset;
        protected System.Web.UI.WebControls.TextBox Content;
        protected System.Web.UI.WebControls.Button Submit;
    }
}

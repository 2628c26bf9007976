namespace WebPay.Manage
{
    public partial class SiteInfo
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hfnum;
        protected System.Web.UI.WebControls.HiddenField kfSave;
        protected System.Web.UI.WebControls.HiddenField kfnum;
        protected System.Web.UI.WebControls.HiddenField hdTemplate;
        protected System.Web.UI.WebControls.HiddenField JsSave;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtDomain;
        protected System.Web.UI.WebControls.TextBox txtPayUrl;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtJSQQ;
        protected System.Web.UI.HtmlControls.HtmlGenericControl jsqqpanle;
        protected System.Web.UI.WebControls.TextBox txtKFQQ;
        protected System.Web.UI.HtmlControls.HtmlGenericControl kefu;
        protected System.Web.UI.WebControls.TextBox txtFooter;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.DropDownList ddlstatus;
        protected System.Web.UI.WebControls.DropDownList ddlopen;
        protected System.Web.UI.WebControls.Button Button1;
    }
}

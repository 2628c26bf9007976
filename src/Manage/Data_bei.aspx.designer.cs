namespace WebPay.Manage
{
    public partial class Data_bei
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtfilepath;
        protected System.Web.UI.WebControls.TextBox txtfilname;
        protected System.Web.UI.WebControls.Button bt_sub;
        protected System.Web.UI.WebControls.Label lbmsg;
    }
}

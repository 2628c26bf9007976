namespace WebPay.Manage.User
{
    public partial class Add
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.TextBox txtUserPwd;
        protected System.Web.UI.WebControls.TextBox txtUserCount;
        protected System.Web.UI.WebControls.Button btnSave;
    }
}

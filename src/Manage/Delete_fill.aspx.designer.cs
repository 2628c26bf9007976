namespace WebPay.Manage
{
    public partial class Delete_fill
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel panel1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Panel panel2;
        protected System.Web.UI.WebControls.TextBox EtimeBox;
        protected System.Web.UI.WebControls.TextBox txtcaozuo;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lbmsg;
    }
}

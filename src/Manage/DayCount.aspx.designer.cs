namespace WebPay.Manage
{
    public partial class DayCount
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox StimeBox;
        protected System.Web.UI.WebControls.TextBox EtimeBox;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lbmoney;
        protected System.Web.UI.WebControls.Label lbchumoney;
        protected System.Web.UI.WebControls.Repeater GridView1;
    }
}

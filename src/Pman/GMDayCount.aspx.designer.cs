namespace WebPay.Pman
{
    public partial class GMDayCount
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox StimeBox;
        protected global::System.Web.UI.WebControls.TextBox EtimeBox;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label lbmoney;
        protected global::System.Web.UI.WebControls.Repeater GridView1;
    }
}

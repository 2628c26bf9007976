namespace WebPay.Manage
{
    public partial class RecentCount
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbTime1;
        protected global::System.Web.UI.WebControls.Label lbmoney;
        protected global::System.Web.UI.WebControls.Label lbchumoney;
        protected global::System.Web.UI.WebControls.Repeater GridView1;
        protected global::System.Web.UI.WebControls.Label lbTime2;
        protected global::System.Web.UI.WebControls.Label lbmoney2;
        protected global::System.Web.UI.WebControls.Label lbchumoney2;
        protected global::System.Web.UI.WebControls.Repeater GridView2;
        protected global::System.Web.UI.WebControls.Label lbTime3;
        protected global::System.Web.UI.WebControls.Label lbmoney3;
        protected global::System.Web.UI.WebControls.Label lbchumoney3;
        protected global::System.Web.UI.WebControls.Repeater GridView3;
    }
}

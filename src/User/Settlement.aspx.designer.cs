namespace WebPay.User
{
    public partial class Settlement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_100;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_101;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_102;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_103;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_104;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_105;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_106;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_107;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_108;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_109;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_110;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_111;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_112;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_113;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_114;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl price_300;
    }
}

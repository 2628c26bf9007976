namespace WebPay.Manage
{
    public partial class RegUserList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox UidBox;
        protected global::System.Web.UI.WebControls.DropDownList AdsTypeList;
        protected global::System.Web.UI.WebControls.TextBox StimeBox;
        protected global::System.Web.UI.WebControls.TextBox EtimeBox;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::OKXR.Common.SpliterBox.PBox PBox1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}

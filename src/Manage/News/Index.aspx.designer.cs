namespace WebPay.Manage.News
{
    public partial class Index
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.HiddenField NewsID;
        protected global::System.Web.UI.WebControls.TextBox tb_title;
        protected global::System.Web.UI.WebControls.CheckBox cb_red;
        protected global::System.Web.UI.WebControls.CheckBox cb_top;
        protected global::System.Web.UI.WebControls.TextBox tb_Time;
        protected global::WebPay.Manage.News.Controls.HtmlEdit HtmlEdit1;
        protected global::System.Web.UI.WebControls.Button bt_sub;
    }
}

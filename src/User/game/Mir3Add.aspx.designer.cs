namespace WebPay.User.game
{
    public partial class Mir3Add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlmgroup;
        protected global::System.Web.UI.WebControls.TextBox txtgamename;
        protected global::System.Web.UI.WebControls.TextBox txtgameip;
        protected global::System.Web.UI.WebControls.TextBox txtgameduan;
        protected global::System.Web.UI.WebControls.TextBox txtkey;
        protected global::System.Web.UI.WebControls.TextBox txtyb;
        protected global::System.Web.UI.WebControls.TextBox txtbz;
        protected global::System.Web.UI.WebControls.TextBox txtdataip;
        protected global::System.Web.UI.WebControls.TextBox txtsqlport;
        protected global::System.Web.UI.WebControls.TextBox txtdbname;
        protected global::System.Web.UI.WebControls.TextBox txtdbuser;
        protected global::System.Web.UI.WebControls.TextBox txtdbpwd;
        protected global::System.Web.UI.WebControls.TextBox txtgametable;
        protected global::System.Web.UI.WebControls.TextBox txtgamefield;
        protected global::System.Web.UI.WebControls.TextBox txtuserfield;
        protected global::System.Web.UI.WebControls.TextBox txt10;
        protected global::System.Web.UI.WebControls.TextBox txt20;
        protected global::System.Web.UI.WebControls.TextBox txt30;
        protected global::System.Web.UI.WebControls.TextBox txt50;
        protected global::System.Web.UI.WebControls.TextBox txt100;
        protected global::System.Web.UI.WebControls.TextBox txt150;
        protected global::System.Web.UI.WebControls.TextBox txt200;
        protected global::System.Web.UI.WebControls.TextBox txt300;
        protected global::System.Web.UI.WebControls.TextBox txt500;
        protected global::System.Web.UI.WebControls.TextBox txt1000;
        protected global::System.Web.UI.WebControls.TextBox txt1500;
        protected global::System.Web.UI.WebControls.TextBox txt2000;
        protected global::System.Web.UI.WebControls.Button btnok;
    }
}

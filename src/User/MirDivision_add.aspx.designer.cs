namespace WebPay.User
{
    public partial class MirDivision_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddlmgroup;
        protected global::System.Web.UI.WebControls.CheckBoxList chkList;
        protected global::System.Web.UI.WebControls.DropDownList ddlgametype;
        protected global::System.Web.UI.WebControls.TextBox txtgamename;
        protected global::System.Web.UI.WebControls.TextBox txtgameip;
        protected global::System.Web.UI.WebControls.TextBox txtgameduan;
        protected global::System.Web.UI.WebControls.TextBox txtkey;
        protected global::System.Web.UI.WebControls.TextBox txtenvir;
        protected global::System.Web.UI.WebControls.TextBox txtbz;
        protected global::System.Web.UI.WebControls.TextBox txtyb;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.DropDownList ddlNpcFlag;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl npctype;
        protected global::System.Web.UI.WebControls.TextBox txtExtRatio;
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
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}

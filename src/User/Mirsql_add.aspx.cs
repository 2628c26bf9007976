/*
 * User page whose form collects database connection fields for a server; btnok_Click loads an
 * mdsqlmodel and a MirDivisionInfo for the sid query value, passing 0 as the default.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User
{
    public class Mirsql_add : AdUnion.Web.UserBasePage
    {
        protected HtmlForm form1;
        protected DropDownList ddsqltype;
        protected TextBox txtgameip;
        protected TextBox txtsqlport;
        protected TextBox txtdbname;
        protected TextBox txtdbuser;
        protected TextBox txtdbpwd;
        protected Button btnok;
        protected void Page_Load(object sender, EventArgs e)
        {

        }
       
       
      
        protected void btnok_Click(object sender, EventArgs e)
        {

            // Both lookups use the same sid value, read separately through OKXRRequest.GetInt.
            AdUnion.Web.mdsqlmodel mdsqlm = AdUnion.Web.mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));


            AdUnion.Web.MirDivisionInfo md = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid", 0));


        }


        
    }
}

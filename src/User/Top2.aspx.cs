/*
 * Declares username, userid, loginip and logintime for the page markup. The empty load handler
 * never sets them, so they stay null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay.User
{
    public partial class Top2 : System.Web.UI.Page
    {
        protected string username;
        protected string userid;
        protected string loginip;
        protected string logintime;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

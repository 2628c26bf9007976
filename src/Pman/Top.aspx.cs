/*
 * Fills the header fields for the signed-in user: the user ID and last login IP and time from the
 * session values set at login, and the user name looked up through UserFactory.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Pman
{
    public partial class Top :  AdUnion.Web.PUserBasepage 
    {
        protected string loginip;
        protected string logintime;
        protected string userid ;
        protected string username ;
        protected void Page_Load(object sender, EventArgs e)
        {
            // If any of these session values is missing, ToString throws, so this page relies on
            // the values stored at login.
            userid = Session["UserId"].ToString();
            username = UserFactory.GetUserInfoById(UserId).UserName;
            loginip = Session["LIP"].ToString();
            logintime = Session["LTime"].ToString();
        }
    }
}

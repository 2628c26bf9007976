/*
 * Fills header fields from the session's user id, login IP and login time, plus the username
 * cookie; those three session keys must already be set.
 */
using System;
using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User
{
    /// <summary>
    /// Top 的摘要说明。
    /// </summary>
    public class Top : System.Web.UI.Page
    {
        protected string loginip, logintime,userid,username;


        protected void Page_Load(object sender, System.EventArgs e)
        {
            userid = Session["UserId"].ToString();
            username = OKXR.Common.Utils.GetCookie("username");
            loginip = Session["LIP"].ToString();
            logintime = Session["LTime"].ToString();
        }


    }
}

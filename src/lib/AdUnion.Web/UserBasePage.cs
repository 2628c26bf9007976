using System;
using System.Web;

namespace AdUnion.Web
{
    /// <summary>Base of the member pages: a visitor who has not logged in is sent to the log-in page before Page_Load.</summary>
    public class UserBasePage : System.Web.UI.Page
    {
        protected virtual string LoginUrl { get { return "/User/login.aspx"; } }

        /// <summary>The logged-in user's ADUser.ID, from Session["UserId"].</summary>
        public int UserId
        {
            get { return Session["UserId"] == null ? 0 : (int)Session["UserId"]; }
        }

        protected virtual bool Allowed()
        {
            return Session["UserId"] != null;
        }

        protected override void OnInit(EventArgs e)
        {
            if (!Allowed())
            {
                Response.Write("<script>top.location.href='" + LoginUrl + "?url=" + HttpUtility.UrlEncode(Request.RawUrl) + "';</script>");
                Response.End();
            }
            base.OnInit(e);
        }
    }

    /// <summary>Base of the promoter pages (/Pman/): only a promoter's session (group 2) passes.</summary>
    public class PUserBasepage : UserBasePage
    {
        protected override string LoginUrl { get { return "/Pman/Login.aspx"; } }

        protected override bool Allowed()
        {
            return base.Allowed() && Session["group"] != null && Session["group"].ToString() == "2";
        }
    }
}

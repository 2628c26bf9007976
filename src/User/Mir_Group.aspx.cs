/*
 * Lists the current user's server groups in a repeater and handles delete requests passed in the
 * query string. A delete runs only when three conditions hold: the action starts with "del", the
 * request comes from this site, and the group's Uid matches the user. When Delete returns false,
 * an alert says the group still has servers. The list is rebound after any delete attempt, so it
 * reflects the current state.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Payment;
using OKXR.Utils;
using OKXR.Common;

namespace WebPay.User
{
    public class Mir_Group : AdUnion.Web.UserBasePage
    {
        protected HtmlForm form1;
        protected Repeater Repeater1;

        public string _url = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {
            // _url is public so the page markup can read it.
            _url = OKXR.Payment.Configuration.GetConfig().SiteDomain;

            if (!IsPostBack)
            {
                if(Request["action"] != null &&  OKXRRequest.GetString("action").StartsWith("del") && OKXRRequest.IsFromThisSite())
                {
                    AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
                    group.GetModel(OKXRRequest.GetInt("gid", 0));
                    if (group.Uid == UserId && !group.Delete(OKXRRequest.GetInt("gid", 0)))
                    {
                        Response.Write("<script>alert('改组下面有分区不能删除');</script>");
                    }
                }
                BindData();
            }
        }

        protected void BindData()
        {
            AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
            // The order clause is appended to the condition text, so GetList receives the filter
            // and the sort in one string.
            string where = "Uid=" + UserId + " order by G_ID desc";

            DataTable dt = group.GetList(where).Tables[0];
            Repeater1.DataSource = dt;

            Repeater1.DataBind();
        }

    }

}

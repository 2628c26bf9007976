/*
 * Management page that calls Admin.chkAdmin(0), stores the configured site domain in _url, and on
 * the first request lists every row from AdUnion.Web.Mir_Group.GetList in Repeater1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Manage
{
    public partial class Mir_Group : System.Web.UI.Page
    {
        public string _url = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0);
            // Set again on every request, postbacks included, because a plain field does not
            // survive between requests.
            _url = OKXR.Payment.Configuration.GetConfig().SiteDomain;
            if (!IsPostBack)
            {
                // Bound only on the first request, so a postback shows whatever state the repeater
                // restored.
                BindData();
            }
        }
        protected void BindData()
        {
            AdUnion.Web.Mir_Group mir = new AdUnion.Web.Mir_Group();
            // The where text 1=1 matches every row and carries the ORDER BY, so the list comes
            // back newest G_ID first and is neither filtered nor paged.
            string where = " 1=1 order by G_ID desc";
            DataTable dt = mir.GetList(where).Tables[0];
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }
    }
}

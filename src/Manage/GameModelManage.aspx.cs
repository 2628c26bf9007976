/*
 * Admin list of game models with open and close toggles. Each row gets a link back to this page
 * that sets gamestatus to the opposite value, and the load handler applies that change before
 * rebinding the list, so the list shows the new state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;

namespace WebPay.Manage
{
    public class GameModelManage : System.Web.UI.Page
    {
        protected HtmlForm myForm;
        protected Repeater replist;

        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
            if (!Page.IsPostBack)
            {
                // The query key is spelled "actoin" both here and in the generated links, so the
                // two must change together. The model is found by gamebs, and its status is set to
                // type, defaulting to 0.
                if (OKXRRequest.GetString("actoin") == "sta")
                {
                    AdUnion.Web.GameModel model = AdUnion.Web.GameModelFactory.GetModelbybs(OKXRRequest.GetString("gamebs"));
                    model.gamestatus = OKXRRequest.GetInt("type", 0);
                    AdUnion.Web.GameModelFactory.Update(model);
                }
                databind();
            }
        }

        private void databind()
        {
            DataTable dt = AdUnion.Web.GameModelFactory.GetList("1=1").Tables[0];
            dt.Columns.Add("gsstatxt");
            dt.Columns.Add("taname");
            foreach (DataRow dr in dt.Rows)
            {
                // Only a status of "0" counts as closed; any other value is shown as open, with a
                // link that sets the status to 0.
                if (dr["gamestatus"].ToString() == "0")
                {
                    dr["taname"] = "关闭";
                    dr["gsstatxt"] = "<a href=\"?actoin=sta&type=1&gamebs=" + dr["gamebs"].ToString() + "\" >开启</a>";
                }
                else
                {
                    dr["taname"] = "开启";
                    dr["gsstatxt"] = "<a href=\"?actoin=sta&type=0&gamebs=" + dr["gamebs"].ToString() + "\" >关闭</a>";
                }
            }
            replist.DataSource = dt;
            replist.DataBind();
        }
}
}

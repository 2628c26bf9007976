/*
 * Lists the current user's "moyu" entries, with group filtering, bulk delete and bulk reordering.
 * Page_Load picks the pay URL for the request's host, falling back to the WebInfo with ID 1. On
 * the first GET it fills the group list, sets chkIsShow from the user's CPADrate and binds the
 * repeater. The delete and sort handlers read form fields keyed by MD_ID, then redirect back to
 * the list.
 */
using System;
using System.Web.UI;
using AdUnion.Web;
using System.Text;
using OKXR.Common;
using OKXR.Utils;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;

namespace WebPay.User.game
{
    public partial class MoyuList : AdUnion.Web.UserBasePage
    {
        /// <summary>
        /// This field is set on every request, postbacks included, and is public so the markup can
        /// use it.
        /// </summary>
        public string _url = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.WebInfo webinfo = AdUnion.Web.WebInfoFactory.GetWebInfoBystring(OKXR.Common.OKXRRequest.GetHost());
            // A WebInfo without a positive ID is treated as no match for the host.
            if (webinfo.ID > 0)
            {
                _url = "http://" + webinfo.PayUrl;
            }
            else
            {
                _url = "http://" + AdUnion.Web.WebInfoFactory.GetWebInfoById(1).PayUrl;
            }
            if (this.IsPostBack == false)
            {
                AdUnion.Web.Mir_Group mg = new AdUnion.Web.Mir_Group();
                DataTable dt = mg.GetList("Uid=" + UserId).Tables[0];
                // The leading item has value 0, which the group handlers treat as no group filter.
                ddlmgroup.Items.Add(new System.Web.UI.WebControls.ListItem("选择分组", "0"));
                foreach (DataRow row in dt.Rows)
                {
                    ddlmgroup.Items.Add(new System.Web.UI.WebControls.ListItem(row["G_Name"].ToString(), row["G_ID"].ToString()));
                }

                if (AdUnion.Web.UserFactory.GetUserInfoById(UserId).CPADrate == 1)
                {
                    chkIsShow.Checked = true;
                }
                BindData();
            }
        }

        protected void BindData()
        {
            DataTable dtmirdivision = null;
            dtmirdivision = AdUnion.Web.MirDivisionFactory.GetMDbyGmidtype(UserId, "moyu");
            // ddlmgroup_SelectedIndexChanged adds the same column, so both bindings hand the
            // repeater identical columns.
            dtmirdivision.Columns.Add("mirjiazai");
            this.Repeater1.DataSource = dtmirdivision;
            this.Repeater1.DataBind();
        }

        protected void btndel_Click(object sender, EventArgs e)
        {
            // ischecked holds the checked IDs as a comma-separated list, such as "12,15". If
            // nothing is checked, the value is null or empty and the handler returns.
            string ids = Request.Form["ischecked"];
            switch (ids)
            {
                case null:
                case "":
                    return;
                default:
                    DataTable ownrows = AdUnion.Web.MirDivisionFactory.GetMDbyGmid(UserId);
                    foreach (string id in ids.Split(','))
                    {
                        // int.Parse throws on any item that is not a number.
                        int mdid = int.Parse(id);
                        // Only IDs found among the user's own rows are deleted; any other posted
                        // ID is skipped.
                        if (ownrows.Select("MD_ID = " + mdid).Length > 0)
                        {
                            AdUnion.Web.MirDivisionFactory.DeleteMDbyid(mdid);
                        }
                    }
                    Response.Write("<script>alert('批量删除成功');location.href='moyulist.aspx';</script>");
                    break;
            }
        }

        protected void btnsort_Click(object sender, EventArgs e)
        {
            DataTable dtmirdivision = null;
            // A positive group reorders only that group's rows. Value 0 takes all of the user's
            // rows, of any type.
            int gid = int.Parse(this.ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                dtmirdivision = AdUnion.Web.MirDivisionFactory.GetMdbyGID(gid);
            }
            else
            {
                dtmirdivision = AdUnion.Web.MirDivisionFactory.GetMDbyGmid(UserId);
            }
            foreach (DataRow mrow in dtmirdivision.Rows)
            {
                int sort = 0;
                string mdid = mrow["MD_ID"].ToString();
                // Rows without a posted txt<MD_ID> field keep their order. A posted value that is
                // not a number saves 0, because TryParse sets sort to 0 on failure.
                if (OKXR.Common.OKXRRequest.GetString("txt" + mdid) != "")
                {
                    int.TryParse(Request.Form["txt" + mrow["MD_ID"].ToString()].ToString(), out sort);
                    string query = "update Mirdivision set MD_Sort = @MD_Sort where MD_ID = @MD_ID";
                    System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[]
                    {
                        OKXR.Common.Database.MakeInParam("@MD_Sort", SqlDbType.Int, 4, sort),
                        OKXR.Common.Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, mrow["MD_ID"].ToString())
                    };
                    OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, query, parms);
                }
            }
            Response.Write("<script>alert('服务器修改排序已成功');location.href='moyulist.aspx';</script>");
        }

        protected void ddlmgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike btnsort_Click, picking a group here also limits the rows to the "moyu" type.
            int gid = int.Parse(this.ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                DataTable dtmirdivision = AdUnion.Web.MirDivisionFactory.GetMdbyGID(gid, "moyu");
                dtmirdivision.Columns.Add("mirjiazai");
                this.Repeater1.DataSource = dtmirdivision;
                this.Repeater1.DataBind();
            }
            else
            {
                BindData();
            }
        }
    }
}

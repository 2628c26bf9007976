/*
 * Lets a user manage their Mirdivision entries. The first load fills the group drop-down from the
 * user's Mir_Group rows, ticks chkIsShow when CPADrate is 1, and binds the list. Picking a group
 * rebinds that group's rows with live connection icons. btnsort saves the posted sort numbers, and
 * btndel deletes the checked rows the user owns. Both buttons finish by writing an alert script
 * that reloads the page.
 */
namespace WebPay.User
{
    using AdUnion.Web;
    using OKXR.Common;
    using OKXR.Payment;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class MirDivisionManage : UserBasePage
    {
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected HtmlInputCheckBox chkIsShow;
        protected Repeater Repeater1;
        protected Button btnsort;
        protected Button Button1;
        public string _url = string.Empty;

        protected void BindData()
        {
            // The "c" filter matches the group view. Every row gets the "2.gif" icon here without
            // any connection probe.
            DataTable dt = MirDivisionFactory.GetMDbyGmidtypelike(base.UserId, "c");
            dt.Columns.Add("mirstuas");
            foreach (DataRow row in dt.Rows)
            {
                row["mirstuas"] = "2.gif";
            }
            this.Repeater1.DataSource = dt;
            this.Repeater1.DataBind();
        }

        protected void btndel_Click(object sender, EventArgs e)
        {
            // ischecked holds the comma-separated values of the ticked checkboxes; a missing or
            // empty value does nothing.
            string checkedIds = base.Request.Form["ischecked"];
            if (string.IsNullOrEmpty(checkedIds))
            {
                return;
            }
            foreach (string id in checkedIds.Split(','))
            {
                // Rows whose GM_ID is not the current user are skipped. A non-numeric part makes
                // int.Parse throw.
                if (MirDivisionFactory.GetMDbyid(int.Parse(id)).GM_ID != base.UserId) continue;
                MirDivisionFactory.DeleteMDbyid(int.Parse(id));
            }
            base.Response.Write("<script>alert('批量删除成功');location.href='MirDivisionManage.aspx';</script>");
        }

        protected void btnsort_Click(object sender, EventArgs e)
        {
            DataTable divisions;
            // 0 is the placeholder item and means all of the user's divisions; any other value
            // limits the list to that group.
            int groupId = int.Parse(this.ddlmgroup.SelectedValue);
            if (groupId > 0)
            {
                divisions = MirDivisionFactory.GetMdbyGID(groupId);
            }
            else
            {
                divisions = MirDivisionFactory.GetMDbyGmid(base.UserId);
            }
            foreach (DataRow row in divisions.Rows)
            {
                int sort = 0;
                // Rows with an empty txt{MD_ID} field keep their sort. Text that does not parse
                // gives 0 through TryParse.
                if (OKXRRequest.GetString("txt" + row["MD_ID"].ToString()) == "") continue;
                int.TryParse(base.Request.Form["txt" + row["MD_ID"].ToString()].ToString(), out sort);
                string cmdText = "update Mirdivision set MD_Sort = @MD_Sort where MD_ID = @MD_ID";
                SqlParameter[] parameterValues = new SqlParameter[] { Database.MakeInParam("@MD_Sort", SqlDbType.Int, 4, sort), Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, row["MD_ID"].ToString()) };
                Database.ExecuteNonQuery(CommandType.Text, cmdText, parameterValues);
            }
            base.Response.Write("<script>alert('服务器修改排序已成功');location.href='MirDivisionManage.aspx';</script>");
        }

        protected void ddlmgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            int groupId = int.Parse(this.ddlmgroup.SelectedValue);
            if (groupId > 0)
            {
                DataTable divisions = MirDivisionFactory.GetMDbyGIDtypelike(groupId, "c");
                divisions.Columns.Add("mirstuas");
                foreach (DataRow row in divisions.Rows)
                {
                    // One connection attempt per row, with 1000 as the last argument. A result of
                    // "1" shows 2.gif, and anything else shows 3.gif.
                    if (TCPserver.Mir_Connect(row["MD_IP"].ToString(), int.Parse(row["MD_Port"].ToString()), 1000) == "1")
                    {
                        row["mirstuas"] = "2.gif";
                    }
                    else
                    {
                        row["mirstuas"] = "3.gif";
                    }
                }
                this.Repeater1.DataSource = divisions;
                this.Repeater1.DataBind();
            }
            else
            {
                this.BindData();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both branches assign the configured SiteDomain, so _url does not depend on webInfo.
            WebInfo webInfo = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            if (webInfo.ID > 0)
            {
                this._url = Configuration.GetConfig().SiteDomain;
            }
            else
            {
                this._url = Configuration.GetConfig().SiteDomain;
            }
            if (!base.IsPostBack)
            {
                AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
                DataTable table = group.GetList("Uid=" + base.UserId).Tables[0];
                // The "0" placeholder is added first so that the groupId > 0 tests can tell it
                // apart from real group IDs.
                this.ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow row in table.Rows)
                {
                    this.ddlmgroup.Items.Add(new ListItem(row["G_Name"].ToString(), row["G_ID"].ToString()));
                }
                if (UserFactory.GetUserInfoById(base.UserId).CPADrate == 1)
                {
                    this.chkIsShow.Checked = true;
                }
                this.BindData();
            }
        }
    }
}

/*
 * Manages the signed-in user's "zx" server entries. It lists them, filters them by the user's own
 * groups, deletes checked entries and saves per-entry sort numbers. Page_Load sets _url from the
 * WebInfo matching the request host, falling back to record 1. On first load it also fills the
 * group dropdown and the checkbox before binding. Delete and sort respond with a script alert that
 * reloads zxlist.aspx rather than rebinding.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User.game
{
    public class ZxList : AdUnion.Web.UserBasePage
    {
        public string _url = string.Empty;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected HtmlInputCheckBox chkIsShow;
        protected Repeater Repeater1;
        protected Button btnsort;
        protected Button Button1;
        protected void Page_Load(object sender, EventArgs e)
        {

            AdUnion.Web.WebInfo winfo = AdUnion.Web.WebInfoFactory.GetWebInfoBystring(OKXR.Common.OKXRRequest.GetHost());
            // A host with no matching WebInfo gives an ID of 0 or less, so the pay URL of record 1
            // is used instead.
            if (winfo.ID > 0)
            {
                _url = "http://" + winfo.PayUrl;
            }
            else
            { _url = "http://" + AdUnion.Web.WebInfoFactory.GetWebInfoById(1).PayUrl; }

            if (!IsPostBack)
            {
                AdUnion.Web.Mir_Group mgroup = new AdUnion.Web.Mir_Group();
                // Only groups whose Uid is the current user are offered. The "0" option stands for
                // all entries.
                DataTable dtGroup = mgroup.GetList("Uid=" + this.UserId).Tables[0];
                ddlmgroup.Items.Add(new ListItem("选择分组", "0"));
                foreach (DataRow dr in dtGroup.Rows)
                {
                    this.ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }
                // A CPADrate of 1 pre-checks chkIsShow. Otherwise the box keeps its markup state.
                if (UserFactory.GetUserInfoById(this.UserId).CPADrate==1)
                {
                    this.chkIsShow.Checked = true;
                }
                BindData();
            }

        }
        protected void BindData()
        {
            DataTable dt = null;
            dt = MirDivisionFactory.GetMDbyGmidtype(this.UserId,"zx");
            // mirjiazai is added but left empty here. Only the group filter fills it.
            dt.Columns.Add("mirjiazai");
            this.Repeater1.DataSource = dt;
            this.Repeater1.DataBind();
        }

        protected void btndel_Click(object sender, EventArgs e)
        {
            string ids = Request.Form["ischecked"];

            // When no box is checked, no ischecked field is posted, so nothing is deleted.
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }

            string[] fenduan = ids.Split(',');

            foreach (string sonid in fenduan)
            {
                // Each id is deleted only if its record's GM_ID is the current user. A non-numeric
                // id throws, which stops the loop after the deletes already done.
                if (MirDivisionFactory.GetMDbyid(int.Parse(sonid)).GM_ID == this.UserId)
                    MirDivisionFactory.DeleteMDbyid(int.Parse(sonid));
            }
            Response.Write("<script>alert('批量删除成功');location.href='zxlist.aspx';</script>");
        }
        protected void btnsort_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            int gid = int.Parse(ddlmgroup.SelectedValue);
            // gid 0 takes all of the user's entries, and any other gid takes that group's entries.
            // Only those rows can have their sort saved.
            if (gid > 0)
            {
                dt = MirDivisionFactory.GetMdbyGID(gid);
            }
            else
            {
                dt = MirDivisionFactory.GetMDbyGmid(this.UserId);
            }
            int mirsort;
            foreach (DataRow dr in dt.Rows)
            {
                mirsort = 0;
                string mdid = dr["MD_ID"].ToString();
                // Rows with no posted text value are skipped. Non-numeric text leaves TryParse at
                // 0, so the sort is saved as 0.
                if (OKXRRequest.GetString("txt" + mdid) != "")
                {
                    int.TryParse(Request.Form["txt" + dr["MD_ID"].ToString()].ToString(), out mirsort);

                    string sql = "update Mirdivision set MD_Sort = @MD_Sort where MD_ID = @MD_ID";
                    SqlParameter[] par = {
                                                 Database.MakeInParam("@MD_Sort", SqlDbType.Int, 4, mirsort),
                                                 Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, dr["MD_ID"].ToString())
                                             };
                    Database.ExecuteNonQuery(CommandType.Text, sql, par);

                }

            }

            Response.Write("<script>alert('服务器修改排序已成功');location.href='zxlist.aspx';</script>");
        }
        protected void ddlmgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            int gid = int.Parse(ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                DataTable dt = MirDivisionFactory.GetMdbyGID(gid, "zx");
                dt.Columns.Add("mirjiazai");
                foreach (DataRow mirjiadr in dt.Rows)
                {
                    // cq and cs entries get a reload link. All others get a reconfigure link.
                    if (mirjiadr["MD_Type"].ToString() == "cq" || mirjiadr["MD_Type"].ToString() == "cs")
                    {
                        mirjiadr["mirjiazai"] = "<a href=\"MirDivision_Edit.aspx?action=jiazai&sid=" + mirjiadr["MD_ID"] + "\">重新加载</a>";
                    }
                    else
                    mirjiadr["mirjiazai"] = "<a href=\"Mirsql_add.aspx?action=edit&sid=" + mirjiadr["MD_ID"] + "\">重新配置</a>";

                }

                this.Repeater1.DataSource = dt;
                this.Repeater1.DataBind();
            }
            else
            {
                // Picking "0" returns to the full list.
                BindData();
            }
        }
    }
}

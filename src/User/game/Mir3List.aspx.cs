/*
 * Manages the current user's mir3 servers. On first load the page picks the pay site URL, fills
 * the group filter, reflects the user's show-on-pay-page flag and binds the server list. Postbacks
 * do one of three things: delete the checked servers, save sort numbers typed into per-row boxes
 * named "txt" plus the server id, or rebind the list for the chosen group. Deletes and sort
 * changes reply with a script that alerts and reloads mir3list.aspx, which rebinds the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using OKXR.Common;
namespace WebPay.User.game
{
    public class Mir3List : AdUnion.Web.UserBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected HtmlInputCheckBox chkIsShow;
        protected Repeater Repeater1;
        protected Button btnsort;
        protected Button Button1;

        public string _url = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            WebInfo web = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            // ID 0 means no site matched the request host, so site record 1 supplies the pay URL.
            if (web.ID > 0)
            {
                _url = "http://" + web.PayUrl;
            }
            else
            {
                _url = "http://" + WebInfoFactory.GetWebInfoById(1).PayUrl;
            }

            if (!IsPostBack)
            {
                AdUnion.Web.Mir_Group group = new AdUnion.Web.Mir_Group();
                DataTable GroupList = group.GetList("Uid=" + UserId).Tables[0];

                // The value "0" stands for all groups. The handlers below treat any gid of 0 or
                // less as unfiltered.
                ddlmgroup.Items.Add(new ListItem("选择分组", "0"));


                foreach (DataRow dr in GroupList.Rows)
                {

                    ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }



                // CPADrate 1 is the value Ajax stores when the flag it receives is "true".
                if (UserFactory.GetUserInfoById(UserId).CPADrate == 1)
                {
                    chkIsShow.Checked = true;
                }
                BindData();
            }


        }

        protected void BindData()
        {

            DataTable dt = null;

            dt = AdUnion.Web.MirDivisionFactory.GetMDbyGmidtype(UserId, "mir3");

            // Adds an empty mirjiazai column so the repeater markup can bind to it. No values are
            // set here.
            dt.Columns.Add("mirjiazai");

            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }
        protected void btndel_Click(object sender, EventArgs e)
        {

            // Checked boxes share the name ischecked, so the form posts their ids comma-joined,
            // for example "5,9".
            string ids = Request.Form["ischecked"];
            switch (ids)
            {
                case null:
                case "":
                    return;
                default:
                    break;
            }

            foreach (string id in Request.Form["ischecked"].Split(','))
            {
                int mdId = int.Parse(id);
                MirDivisionInfo md = MirDivisionFactory.GetMDbyid(mdId);
                // Servers owned by another user are skipped silently, and the success alert
                // appears regardless.
                if (md != null && md.GM_ID == UserId)
                {
                    MirDivisionFactory.DeleteMDbyid(mdId);
                }
            }

            Response.Write("<script>alert('批量删除成功');location.href='mir3list.aspx';</script>");
        }
        protected void btnsort_Click(object sender, EventArgs e)
        {

            DataTable dt = null;

            int gid = int.Parse(ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                // With a group selected, sorting uses the one-argument GetMdbyGID, while the
                // filtered list uses the overload that also takes "mir3". With gid 0, all of the
                // user's servers are covered.
                dt = AdUnion.Web.MirDivisionFactory.GetMdbyGID(gid);
            }
            else
            {
                dt = AdUnion.Web.MirDivisionFactory.GetMDbyGmid(UserId);
            }
            foreach (DataRow dr in dt.Rows) {
                int sort = 0;               

                string mdid = dr["MD_ID"].ToString();

                // Rows whose box is empty keep their current sort value. Non-numeric text is saved
                // as 0, because a failed TryParse sets sort to 0.
                if (OKXRRequest.GetString("txt" + mdid).Equals("") == false)
                {
                                 
                
                int.TryParse(Request.Form["txt" + dr["MD_ID"].ToString()].ToString(), out sort);

                string strSql = "update Mirdivision set MD_Sort = @MD_Sort where MD_ID = @MD_ID";
                SqlParameter[] parameters =
				{
						Database.MakeInParam("@MD_Sort", SqlDbType.Int, 4,sort),
                        Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, dr["MD_ID"].ToString())
				};
                Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
                }

            }

            Response.Write("<script>alert('服务器修改排序已成功');location.href='mir3list.aspx';</script>");
        }

        protected void ddlmgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            int gid = int.Parse(ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                    // Filters the list to the chosen group and type mir3, adding the same
                    // placeholder column as BindData.
                    DataTable dt = AdUnion.Web.MirDivisionFactory.GetMdbyGID(gid,"mir3");
                dt.Columns.Add("mirjiazai");

                Repeater1.DataSource = dt;
                Repeater1.DataBind();

            }
            else
            {
                BindData();
            }

        }
    }
}

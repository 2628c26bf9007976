/*
 * Lists the signed-in user's servers filtered by "au", showing an online icon from a live TCP
 * check, with group filtering and a manual sort order. Page_Load picks the pay URL for the request
 * host, falling back to site record 1, fills the group list from Mir_Group and sets the show
 * checkbox from CPADrate. BindData and the group-change handler probe each row's MD_IP and MD_Port
 * and set mirstuas to 2.gif or 3.gif. btnsort_Click saves the sort numbers posted in txt plus
 * MD_ID fields.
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

using OKXR.Common;
using AdUnion.Web;

namespace WebPay.User.game
{
    public partial class AuList : AdUnion.Web.UserBasePage
    {
        protected HtmlForm form1;
        protected DropDownList ddlmgroup;
        protected HtmlInputCheckBox chkIsShow;
        protected Repeater Repeater1;
        protected Button btnsort;

        public string _url = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            WebInfo wi = AdUnion.Web.WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            // An ID above zero means a site record matched the request host.
            if (wi.ID>0)
                _url = "http://" + wi.PayUrl;
            else
                _url = "http://" + AdUnion.Web.WebInfoFactory.GetWebInfoById(1).PayUrl;

            if (!IsPostBack)
            {
                AdUnion.Web.Mir_Group mgroup = new AdUnion.Web.Mir_Group();
                DataTable dt = mgroup.GetList("Uid=" + UserId).Tables[0];
                // The first item, with value 0, means no group, and the change handler then shows
                // the ungrouped list.
                ddlmgroup.Items.Add(new ListItem("选择分组","0"));
                foreach (DataRow dr in dt.Rows)
                {
                    ddlmgroup.Items.Add(new ListItem(dr["G_Name"].ToString(), dr["G_ID"].ToString()));
                }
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
            dt = MirDivisionFactory.GetMDbyGmidtypelike(UserId,"au");
            dt.Columns.Add("mirstuas");
            dt.Columns.Add("mirjiazai");
            foreach (DataRow dr in dt.Rows)
            {
                // Only the reply "1" counts as online. Rows are probed one at a time with a
                // timeout argument of 1000, so every unreachable server adds its own wait.
                if (TCPserver.Mir_Connect(dr["MD_IP"].ToString(), Int32.Parse(dr["MD_Port"].ToString()), 1000) == "1")
                {
                    dr["mirstuas"] = "2.gif";
                    
                }
                else
                {
                    dr["mirstuas"] = "3.gif";
                }
                
            }
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }

       
        protected void btnsort_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            // The rows to update come from the whole group, or from all of the user's servers,
            // without the "au" filter. Only rows whose txt field was posted are changed.
            int gid = Int32.Parse(ddlmgroup.SelectedValue);
            if (gid > 0)
            {
                dt = MirDivisionFactory.GetMdbyGID(gid);    
            }
            else
            {
                dt = MirDivisionFactory.GetMDbyGmid(UserId);    
            }

            int ser = 0;
            string mdid;
            string txtstr;
            foreach (DataRow dr in dt.Rows)
            {
                ser = 0;
                mdid = dr["MD_ID"].ToString();
                txtstr = OKXRRequest.GetString("txt" + mdid);

                // A row whose txt field is absent or empty is skipped and keeps its current sort
                // value.
                if (txtstr != "")
                {
                    // TryParse leaves ser at 0 for non-numeric text, so such input sets the sort
                    // value to 0.
                    Int32.TryParse(Request.Form["txt" + dr["MD_ID"].ToString()].ToString(), out ser);
                    string sql = "update Mirdivision set MD_Sort = @MD_Sort where MD_ID = @MD_ID";
                    SqlParameter[] para = new SqlParameter[2]
                                           {
                                               Database.MakeInParam("@MD_Sort",System.Data.SqlDbType.Int,4,ser),
                                               Database.MakeInParam("@MD_ID",System.Data.SqlDbType.Int,4,dr["MD_ID"].ToString())

                                           };

                    Database.ExecuteNonQuery(CommandType.Text, sql, para);
                }
               
            }


            // The script reloads aulist.aspx with a GET, so the list reappears in the new order
            // without the group selection.
            Response.Write("<script>alert('服务器修改排序已成功');location.href='aulist.aspx';</script>");
        }

        protected void ddlmgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Group 0 falls back to BindData, which binds the ungrouped list.
            int mgid = Int32.Parse(ddlmgroup.SelectedValue);
            if (mgid > 0)
            {
                DataTable dt = MirDivisionFactory.GetMdbyGID(mgid,"au");
                dt.Columns.Add("mirstuas");
                dt.Columns.Add("mirjiazai");
                foreach (DataRow dr in dt.Rows)
                {
                    if (TCPserver.Mir_Connect(dr["MD_IP"].ToString(), Int32.Parse(dr["MD_Port"].ToString()), 1000) == "1")
                    {
                        dr["mirstuas"] = "2.gif";

                    }
                    else
                    {
                        dr["mirstuas"] = "3.gif";
                    }

                }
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

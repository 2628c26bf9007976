/*
 * Admin page that lists users whose u_group is UserType.Dali, with filters by status and by id or
 * user name, and links that change a user's status or group. On a first load that carries cmd, a
 * positive ID and IsFromThisSite, the change is saved through UserFactory before BindData runs, so
 * the list already shows it. BindData builds the query, then adds display columns filled in memory
 * from the price table and the webinfo table.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.Manage.User
{
    public class AgeUser : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList StatusList;
        protected DropDownList SeachType;
        protected TextBox TextBox1;
        protected Button Button2;
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.Admin.chkAdmin(0);
            if (!IsPostBack)
            {
                // All three conditions must hold; otherwise the page only binds the list.
                if (OKXRRequest.GetString("cmd") != null && OKXRRequest.GetInt("ID", 0) > 0 && OKXRRequest.IsFromThisSite())
                {
                    AdUnion.Web.UserInfo ui = AdUnion.Web.UserFactory.GetUserInfoById(OKXRRequest.GetInt("ID", 0));
                    // A cmd value that matches none of the four branches leaves ui unchanged, but
                    // UpdateUserInfo is still called.
                    if (OKXRRequest.GetString("cmd") == "ok")
                    {
                        ui.Status = (int)AdUnion.Web.UserStatusEnum.Active;
                    }
                    else if (OKXRRequest.GetString("cmd") == "del")
                    {
                        ui.Status = (int)AdUnion.Web.UserStatusEnum.Del;
                    }
                    else if (OKXRRequest.GetString("cmd") == "pok")
                    {
                        // pok and pdel set U_Group and Member_Type together. The list only selects
                        // Dali users, so a user moved back to General drops out of it on the next
                        // bind.
                        ui.U_Group = (int)AdUnion.Web.UserType.Dali;
                        ui.Member_Type = (int)AdUnion.Web.MemberType.vDaiLi;
                    }
                    else if (OKXRRequest.GetString("cmd") == "pdel")
                    {
                        ui.U_Group = (int)AdUnion.Web.UserType.General;
                        ui.Member_Type = (int)AdUnion.Web.MemberType.PuTong;
                    }
                    AdUnion.Web.UserFactory.UpdateUserInfo(ui);
                }
                BindData();
            }
        }

        private void BindData()
        {
            // "999" is the no-filter value of both drop-downs. Any other status value is parsed as
            // an int and added to the where clause.
            int StatusListSearch = 0;
            string sqlwhere = "";
            string _UserName = "";
            if (StatusList.SelectedValue != "999")
            {
                StatusListSearch = int.Parse(StatusList.SelectedValue);
                sqlwhere += " and status = " + StatusListSearch;
            }
            if (SeachType.SelectedValue != "999")
            {
                if (SeachType.SelectedValue == "Uid")
                {
                    // The search term is read from the request under the name TextBox1, not from
                    // the TextBox1 control. A value read as 0 or less adds no filter.
                    int _Uid = OKXRRequest.GetInt("TextBox1", 0);
                    if (_Uid > 0) sqlwhere += " and id = " + _Uid;
                }
                else if (SeachType.SelectedValue == "UserName")
                {
                    _UserName = OKXRRequest.GetString("TextBox1");
                    // The name is supplied as the @UserName parameter. That parameter is passed on
                    // every query, even when the clause does not use it.
                    if (_UserName != "") sqlwhere += " and username = @UserName";
                }
            }

            Pay_PriceFactory PF = new Pay_PriceFactory();
            // Every price row is loaded (condition 1=1) so each user's Member_Type can be matched
            // to a Pri_Type below.
            DataTable MemberTypeInfo = PF.GetList(" 1=1").Tables[0];
            DataTable dt = OKXR.Common.Database.ExecuteDataset(System.Data.CommandType.Text, "select * from aduser where u_group = " + ((int)AdUnion.Web.UserType.Dali) + sqlwhere + " order by id desc", Database.MakeInParam("@UserName", SqlDbType.NVarChar, 50, _UserName)).Tables[0];

            DataTable webinfodt = OKXR.Common.Database.ExecuteDataset(System.Data.CommandType.Text, "select * from webinfo").Tables[0];

            dt.Columns.Add("StatusText");
            dt.Columns.Add("Mystr");
            dt.Columns.Add("agstr");
            dt.Columns.Add("GroupText");
            dt.Columns.Add("Mername");
            dt.Columns.Add("prourl");

            // Each user row is checked against every price row and every webinfo row; when several
            // match, the last one wins. Writing "MerName" fills the Mername column because DataRow
            // name lookup ignores case when no exact match exists.
            foreach (DataRow rw in dt.Rows)
            {
                foreach (DataRow r in MemberTypeInfo.Rows)
                {
                    if ((int)rw["Member_Type"] == (int)r["Pri_Type"])
                    {
                        rw["MerName"] = r["Pay_Name"].ToString();
                    }
                }
                foreach (DataRow drr in webinfodt.Rows)
                {
                    // A webinfo row matches when its ID equals the user's ID, and its Domain
                    // becomes prourl.
                    if (int.Parse(rw["ID"].ToString()) == int.Parse(drr["ID"].ToString()))
                    {
                        rw["prourl"] = drr["Domain"].ToString();
                    }
                }
                rw["GroupText"] = Enum.GetName(typeof(AdUnion.Web.UserType), (int)rw["U_Group"]);
                rw["StatusText"] = Enum.GetName(typeof(AdUnion.Web.UserStatusEnum), (int)rw["Status"]);
                // The action links depend on Status. InActive gets approve (cmd=ok) and lock
                // (cmd=del), Active gets lock, Del gets restore (cmd=ok), and any other status
                // gets no link.
                if ((int)rw["Status"] == (int)AdUnion.Web.UserStatusEnum.InActive)
                {
                    rw["Mystr"] = "<a onclick=\"return confirm('你确定要通过该用户吗？')\" href=\"?cmd=ok&ID=" + rw["ID"].ToString() + "\" style=\"color:Green;\">通过</a> <a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + rw["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)rw["Status"] == (int)AdUnion.Web.UserStatusEnum.Active)
                {
                    rw["Mystr"] = "<a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + rw["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)rw["Status"] == (int)AdUnion.Web.UserStatusEnum.Del)
                {
                    rw["Mystr"] = "<a onclick=\"return confirm('你确定要恢复该用户吗？')\" href=\"?cmd=ok&ID=" + rw["ID"].ToString() + "\">恢复</a>";
                }
                else
                {
                    rw["Mystr"] = "";
                }
                // agstr offers cmd=pok for General users and cmd=pdel for Dali users; any other
                // group leaves it empty.
                if ((int)rw["U_Group"] == (int)AdUnion.Web.UserType.General)
                {
                    rw["agstr"] = " <a onclick=\"return confirm('你确定要将该用户设为代理吗？')\" href=\"?cmd=pok&ID=" + rw["ID"].ToString() + "\" style=\"color:red;\">设为代理</a>";
                }
                else if ((int)rw["U_Group"] == (int)AdUnion.Web.UserType.Dali)
                {
                    rw["agstr"] = "<a onclick=\"return confirm('你确定要取消该用户的代理权限吗？')\" href=\"?cmd=pdel&ID=" + rw["ID"].ToString() + "\" style=\"color:red;\">取消代理权限</a>";
                }
            }
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();
        }

        /// <summary>
        /// Binds again with the current filters. No cmd is applied here, because Page_Load handles
        /// cmd only when the request is not a postback.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}

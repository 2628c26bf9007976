/*
 * Promoter page that lists the users registered under the current promoter, with links to approve,
 * lock or restore each one. A first request carrying cmd and a positive ID changes that user's
 * status. It does so only when the request came from this site and PromotionUserFactory gives that
 * user a PID equal to this promoter's UserId. BindData builds its filter from the status and
 * search-type lists and pages through PromotionUserFactory.Get_Pro_UserList. It adds a status name
 * and action links that reload this page with cmd=ok or cmd=del.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Pman
{
    public class UserList : PUserBasepage
    {
        protected HtmlForm form1;
        protected DropDownList StatusList;
        protected DropDownList SeachType;
        protected TextBox TextBox1;
        protected Button Button2;
        protected Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The conditions short-circuit in order, so GetModel runs only after the ID and
                // referrer checks pass.
                if (OKXRRequest.GetString("cmd") != null && OKXRRequest.GetInt("ID", 0) > 0 && OKXRRequest.IsFromThisSite()
                    && PromotionUserFactory.GetModel(OKXRRequest.GetInt("ID", 0)).PID == UserId)
                {
                    UserInfo muser = UserFactory.GetUserInfoById(OKXRRequest.GetInt("ID", 0));
                    if (OKXRRequest.GetString("cmd") == "ok")
                    {
                        muser.Status = (int)UserStatusEnum.Active;
                    }
                    else if (OKXRRequest.GetString("cmd") == "del")
                    {
                        muser.Status = (int)UserStatusEnum.Del;
                    }
                    // A cmd other than ok or del still reaches this call, which writes the user
                    // back with the status unchanged.
                    UserFactory.UpdateUserInfo(muser);
                }
                BindData();
            }
        }

        private void BindData()
        {
            PBox1.Clear();
            int total = 0;
            // 999 stands for no filter, the same sentinel both lists use for their all choice.
            int status = 999;
            int uid = 0;
            string username = "";
            if (StatusList.SelectedValue != "999")
            {
                status = int.Parse(StatusList.SelectedValue);
            }
            if (SeachType.SelectedValue != "999")
            {
                if (SeachType.SelectedValue == "Uid")
                {
                    // The keyword is read from the raw form field KeyWordBox, not from TextBox1. A
                    // value that is not a number gives uid 0.
                    uid = OKXRRequest.GetInt("KeyWordBox", 0);
                }
                else if (SeachType.SelectedValue == "UserName")
                {
                    username = OKXRRequest.GetString("KeyWordBox");
                }
            }
            // total is filled by reference with the full match count, which the pager needs to
            // size its pages.
            DataTable dataquery = PromotionUserFactory.Get_Pro_UserList(uid, username, UserId, status, PBox1.CurrentPage, ref total);
            PBox1.Total = total;
            dataquery.Columns.Add("StatusText");
            dataquery.Columns.Add("Mystr");
            foreach (DataRow dr in dataquery.Rows)
            {
                // The cast assumes Status is an int column. A value with no UserStatusEnum member
                // gets no name.
                dr["StatusText"] = Enum.GetName(typeof(UserStatusEnum), (int)dr["Status"]);
                // Inactive users get approve and lock links, active users get lock, deleted users
                // get restore, and any other status gets no links.
                if ((int)dr["Status"] == (int)UserStatusEnum.InActive)
                {
                    dr["Mystr"] = "<a onclick=\"return confirm('你确定要通过该用户吗？')\" href=\"?cmd=ok&ID=" + dr["ID"].ToString()
                        + "\" style=\"color:Green;\">通过</a> <a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + dr["ID"].ToString()
                        + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)dr["Status"] == (int)UserStatusEnum.Active)
                {
                    dr["Mystr"] = "<a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + dr["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)dr["Status"] == (int)UserStatusEnum.Del)
                {
                    dr["Mystr"] = "<a onclick=\"return confirm('你确定要恢复该用户吗？')\" href=\"?cmd=ok&ID=" + dr["ID"].ToString() + "\">恢复</a>";
                }
                else
                {
                    dr["Mystr"] = "";
                }
            }
            Repeater1.DataSource = dataquery.DefaultView;
            Repeater1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Resetting to the first page stops a new search from opening on a page beyond its
            // results.
            this.PBox1.CurrentPage = 0;
            BindData();
        }

        protected void Spliter_Click(object sender, EventArgs e)
        {
            // The pager keeps its current page and reruns the same filter.
            BindData();
        }
    }
}

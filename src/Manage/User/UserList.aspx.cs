/*
 * Admin page that lists users with per-row action links, overall money totals and an optional sort
 * by balance. Page_Load checks the licence and admin rights. On first load it applies any cmd from
 * the query string to the user with that ID, flips the session sort order when
 * action=moneyorderby, and then binds. BindData pages through UserFactory.GetUserList.
 * BindDataOrderby builds its own ROW_NUMBER query ordered by Session["moneyorderby"]. Both binders
 * fill the two totals and add display columns for Repeater1, and the search button and the pager
 * pick a binder from the same action parameter.
 */
namespace WebPay.Manage.User
{
    using AdUnion.Web;
    using OKXR.Common;
    using OKXR.Payment;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class UserList : Page
    {
        protected HtmlForm form1;
        protected Button Button2;
        protected TextBox KeyWordBox;
        protected OKXR.Common.SpliterBox.PBox PBox1;
        protected Repeater Repeater1;
        protected DropDownList SeachType;
        protected DropDownList StatusList;
        /// <summary>
        /// Sum of money over every aduser row, as text; it ignores the filters and stays empty
        /// until a binder runs.
        /// </summary>
        protected string wzfmoney = string.Empty;
        /// <summary>
        /// Sum of PayList money for users' payments with PaySuccess status, also independent of the
        /// filters.
        /// </summary>
        protected string yzfmoney = string.Empty;

        private void BindData()
        {
            string balanceSql = "select sum(money) from aduser";
            this.wzfmoney = Database.ExecuteScalar(CommandType.Text, balanceSql).ToString();
            string paidSql = "SELECT sum(P.Money) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 and P.Status=" + (int)PayStatus.PaySuccess;
            this.yzfmoney = Database.ExecuteScalar(CommandType.Text, paidSql).ToString();
            this.PBox1.Clear();
            int total = 0;
            // 999 means "no filter" and matches the "999" item of both drop-downs; it is passed
            // through to GetUserList as is.
            int status = 999;
            int uid = 0;
            string userName = "";
            if (this.StatusList.SelectedValue != "999")
            {
                status = int.Parse(this.StatusList.SelectedValue);
            }
            if (this.SeachType.SelectedValue != "999")
            {
                if (this.SeachType.SelectedValue == "Uid")
                {
                    // The keyword comes from the KeyWordBox request field rather than the TextBox
                    // control, with 0 as the fallback for the ID.
                    uid = OKXRRequest.GetInt("KeyWordBox", 0);
                }
                else if (this.SeachType.SelectedValue == "UserName")
                {
                    userName = OKXRRequest.GetString("KeyWordBox");
                }
            }
            // The price table is loaded once per bind and searched for every user row below.
            DataTable priceTable = new Pay_PriceFactory().GetList(" 1=1").Tables[0];
            // total comes back by ref and feeds the pager's page count.
            DataTable userList = UserFactory.GetUserList(uid, 0, userName, status, this.PBox1.CurrentPage, ref total);
            this.PBox1.Total = total;
            // These display columns are filled per row below and read by the repeater template.
            userList.Columns.Add("StatusText");
            userList.Columns.Add("Mystr");
            userList.Columns.Add("agstr");
            userList.Columns.Add("GroupText");
            userList.Columns.Add("Mername");

            foreach (DataRow row in userList.Rows)
            {
                // A user whose Member_Type matches a Pri_Type gets that Pay_Name; if several
                // match, the last one wins, and if none match the column stays empty. Column
                // lookup ignores case, so "MerName" reaches the "Mername" column.
                foreach (DataRow priceRow in priceTable.Rows)
                {
                    int memberType = (int)row["Member_Type"];
                    int priceType = (int)priceRow["Pri_Type"];
                    if (memberType == priceType)
                    {
                        row["MerName"] = priceRow["Pay_Name"].ToString();
                    }
                }
                row["GroupText"] = Enum.GetName(typeof(UserType), (int)row["U_Group"]);
                row["StatusText"] = Enum.GetName(typeof(UserStatusEnum), (int)row["Status"]);
                // Status picks the action links: InActive gets approve (cmd=ok) and lock
                // (cmd=del), Active gets lock only, Del gets restore (cmd=ok), and any other
                // status gets none. The links reload this page, and Page_Load handles them.
                if ((int)row["Status"] == (int)UserStatusEnum.InActive)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要通过该用户吗？')\" href=\"?cmd=ok&ID=" + row["ID"].ToString() + "\" style=\"color:Green;\">通过</a> <a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)row["Status"] == (int)UserStatusEnum.Active)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)row["Status"] == (int)UserStatusEnum.Del)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要恢复该用户吗？')\" href=\"?cmd=ok&ID=" + row["ID"].ToString() + "\">恢复</a>";
                }
                else
                {
                    row["Mystr"] = "";
                }
                // A General user gets a link to become an agent (cmd=pok), and a Dali user gets
                // one to revoke it (cmd=pdel). Other groups leave agstr empty.
                if ((int)row["U_Group"] == (int)UserType.General)
                {
                    row["agstr"] = "<a onclick=\"return confirm('你确定要设为代理吗？')\" href=\"?cmd=pok&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">设为代理</a>";
                }
                else if ((int)row["U_Group"] == (int)UserType.Dali)
                {
                    row["agstr"] = "<a onclick=\"return confirm('你确定要取消该用户的代理权限吗？')\" href=\"?cmd=pdel&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">取消代理权限</a>";
                }
            }
            this.Repeater1.DataSource = userList.DefaultView;
            this.Repeater1.DataBind();
        }

        /// <summary>
        /// Gives the same output as BindData but queries ADUser directly, sorted by
        /// Session["moneyorderby"]. Page_Load sets that entry before the first call; if it is
        /// missing, the ToString call throws.
        /// </summary>
        private void BindDataOrderby()
        {
            string balanceSql = "select sum(money) from aduser";
            this.wzfmoney = Database.ExecuteScalar(CommandType.Text, balanceSql).ToString();
            string paidSql = "SELECT sum(P.Money) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 and P.Status=" + (int)PayStatus.PaySuccess;
            this.yzfmoney = Database.ExecuteScalar(CommandType.Text, paidSql).ToString();
            this.PBox1.Clear();
            int total = 0;
            int status = 999;
            int uid = 0;
            string userName = "";
            // Each fragment starts with " and" because it is appended after "WHERE 1=1". The same
            // filter feeds both the count and the page query.
            string where = string.Empty;
            if (this.StatusList.SelectedValue != "999")
            {
                status = int.Parse(this.StatusList.SelectedValue);
                where = where + " and ADUser.Status=" + status;
            }
            if (this.SeachType.SelectedValue != "999")
            {
                if (this.SeachType.SelectedValue == "Uid")
                {
                    uid = OKXRRequest.GetInt("KeyWordBox", 0);
                    where = where + " and ADUser.ID = " + uid;
                }
                else if (this.SeachType.SelectedValue == "UserName")
                {
                    userName = OKXRRequest.GetString("KeyWordBox");
                    where = where + " and ADUser.UserName = '" + (userName ?? string.Empty).Replace("'", "''") + "'";
                }
            }
            // ROW_NUMBER starts at 1 and BETWEEN includes both ends, with CurrentPage counted from
            // 0. With a page size of 20, page 0 gives rows 1–20 and page 2 gives rows 41–60.
            int startRow = (this.PBox1.CurrentPage * this.PBox1.PageSize) + 1;
            int endRow = (this.PBox1.CurrentPage * this.PBox1.PageSize) + this.PBox1.PageSize;
            // Counts every matching user, not just this page, so the pager can work out the number
            // of pages.
            string cmdText = "select ISNULL(COUNT(*),0) FROM ADUser WHERE 1=1 " + where;
            total = int.Parse(Database.ExecuteScalar(CommandType.Text, cmdText).ToString());
            string sql = "SELECT * FROM \r\n\t(\r\n\t\tSELECT ADUser.*,\r\n\t\t\t  ROW_NUMBER() OVER( order by " + Session["moneyorderby"].ToString() + ") AS P_ROW FROM ADUser WHERE 1=1 " + where + ")FF WHERE FF.P_ROW between " + startRow + " AND " + endRow + "";
            DataTable table = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            this.PBox1.Total = total;
            table.Columns.Add("StatusText");
            table.Columns.Add("Mystr");
            table.Columns.Add("agstr");
            table.Columns.Add("GroupText");
            table.Columns.Add("Mername");
            foreach (DataRow row in table.Rows)
            {
                // Unlike BindData, the merchant name here is the MemberType enum name, not a
                // lookup in the price table.
                row["MerName"] = Enum.GetName(typeof(MemberType), (int)row["Member_Type"]);
                row["GroupText"] = Enum.GetName(typeof(UserType), (int)row["U_Group"]);
                row["StatusText"] = Enum.GetName(typeof(UserStatusEnum), (int)row["Status"]);
                if ((int)row["Status"] == (int)UserStatusEnum.InActive)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要通过该用户吗？')\" href=\"?cmd=ok&ID=" + row["ID"].ToString() + "\" style=\"color:Green;\">通过</a> <a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)row["Status"] == (int)UserStatusEnum.Active)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要锁定该用户吗？')\" href=\"?cmd=del&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">锁定</a>";
                }
                else if ((int)row["Status"] == (int)UserStatusEnum.Del)
                {
                    row["Mystr"] = "<a onclick=\"return confirm('你确定要恢复该用户吗？')\" href=\"?cmd=ok&ID=" + row["ID"].ToString() + "\">恢复</a>";
                }
                else
                {
                    row["Mystr"] = "";
                }
                if ((int)row["U_Group"] == (int)UserType.General)
                {
                    row["agstr"] = "<a onclick=\"return confirm('你确定要设为代理吗？')\" href=\"?cmd=pok&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">设为代理</a>";
                }
                else if ((int)row["U_Group"] == (int)UserType.Dali)
                {
                    row["agstr"] = "<a onclick=\"return confirm('你确定要取消该用户的代理权限吗？')\" href=\"?cmd=pdel&ID=" + row["ID"].ToString() + "\" style=\"color:red;\">取消代理权限</a>";
                }
            }
            this.Repeater1.DataSource = table.DefaultView;
            this.Repeater1.DataBind();
        }

        /// <summary>
        /// A new search goes back to the first page, then rebinds in the mode chosen by the action
        /// request parameter.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            this.PBox1.CurrentPage = 0;
            if (OKXRRequest.GetString("action") == "moneyorderby")
            {
                this.BindDataOrderby();
            }
            else
            {
                this.BindData();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When PayTimeout returns false, only an alert-and-redirect script is written, and no
            // command or binding runs.
            if (!Encrypt.PayTimeout())
            {
                base.Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                // The admin check runs before any query-string command is applied.
                Admin.chkAdmin(0);
                if (!base.IsPostBack)
                {
                    if (base.Request["UserStatus"] != null)
                    {
                        // Preselects the status filter from UserStatus. FindByValue returns null
                        // when no item has that value, and setting Selected on it then throws.
                        this.StatusList.Items.FindByValue(OKXRRequest.GetInt("UserStatus", 0).ToString()).Selected = true;
                    }
                    // Commands run only on a non-postback request with a positive ID that passes
                    // IsFromThisSite.
                    if ((OKXRRequest.GetString("cmd") != null) && (OKXRRequest.GetInt("ID", 0) > 0) && OKXRRequest.IsFromThisSite())
                    {
                        // The whole user record is loaded, one field changes per cmd, and the
                        // record is saved again. An unknown cmd still saves it with no changes.
                        UserInfo userInfo = UserFactory.GetUserInfoById(OKXRRequest.GetInt("ID", 0));
                        if (OKXRRequest.GetString("cmd") == "ok")
                        {
                            userInfo.Status = (int)UserStatusEnum.Active;
                        }
                        else if (OKXRRequest.GetString("cmd") == "del")
                        {
                            userInfo.Status = (int)UserStatusEnum.Del;
                        }
                        else if (OKXRRequest.GetString("cmd") == "pok")
                        {
                            // Group and member type change together, and pdel reverts both, so the
                            // two stay paired.
                            userInfo.U_Group = (int)UserType.Dali;
                            userInfo.Member_Type = (int)MemberType.vDaiLi;
                        }
                        else if (OKXRRequest.GetString("cmd") == "pdel")
                        {
                            userInfo.U_Group = (int)UserType.General;
                            userInfo.Member_Type = (int)MemberType.PuTong;
                        }
                        UserFactory.UpdateUserInfo(userInfo);
                    }
                    // Each moneyorderby request flips the order: a missing entry becomes "money
                    // desc", and desc and asc swap. Any other stored value stays as it is.
                    if ((OKXRRequest.GetString("action") != null) && (OKXRRequest.GetString("action") == "moneyorderby"))
                    {
                        if (Session["moneyorderby"] != null)
                        {
                            if (Session["moneyorderby"].ToString() == "money asc")
                            {
                                Session["moneyorderby"] = "money desc";
                            }
                            else if (Session["moneyorderby"].ToString() == "money desc")
                            {
                                Session["moneyorderby"] = "money asc";
                            }
                        }
                        else
                        {
                            Session["moneyorderby"] = "money desc";
                        }
                        this.BindDataOrderby();
                    }
                    // With the branch above, exactly one binder runs on a first load.
                    if (OKXRRequest.GetString("action") != "moneyorderby")
                    {
                        this.BindData();
                    }
                }
            }
        }

        /// <summary>
        /// Pager clicks rebind in whichever mode the action parameter selects, keeping the current
        /// filters.
        /// </summary>
        protected void Spliter_Click(object sender, EventArgs e)
        {
            if (OKXRRequest.GetString("action") == "moneyorderby")
            {
                this.BindDataOrderby();
            }
            else
            {
                this.BindData();
            }
        }
    }
}

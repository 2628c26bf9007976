/*
 * Lists payout requests, from PayList joined to ADUser, for administrators. The list can be
 * filtered by status, by a search field and by a date range, is paged by PBox1, and shows a row
 * count and a money total. Page_Load checks the licence and admin rights, fills the status list
 * from PayStatus, preselects status 3 and, for action=paylistbyid, a merchant ID search. BindData
 * builds one WHERE fragment and reuses it for three queries: the count, the money sum and the
 * ROW_NUMBER page. Each row gets an HTML StatusText column.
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

namespace WebPay.Manage
{
    public partial class PayMoneyjilu : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList StatusList;
        protected DropDownList SeachType;
        protected TextBox KeyWords;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        protected string TotalMoney = "0.00元"; 
        protected void Page_Load(object sender, EventArgs e)
        {
                    // When PayTimeout returns false, only the alert script is written, and no
                    // admin check or data binding runs.
                    if (!Encrypt.PayTimeout())
                    {
                        Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                    }
                    else
                    {
                        Admin.chkAdmin(1);
                        if (!IsPostBack)
                        {
                            // The format yyyy-MM-1 gives the first day of the current month, so
                            // the default range runs from the start of this month to today.
                            StimeBox.Text = DateTime.Now.ToString("yyyy-MM-1");
                            EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                            // The value 999 means no status filter, and BindData checks for it
                            // before adding a status clause.
                            StatusList.Items.Add(new ListItem("—不限—", "999"));
                            foreach (int i in Enum.GetValues(typeof(PayStatus)))
                            {
                                StatusList.Items.Add(new ListItem(Enum.GetName(typeof(PayStatus), i), i.ToString()));
                            }
                            string sqlwhere = string.Empty;
                            // FindByValue returns null if no PayStatus member has the value 3, and
                            // the Selected assignment would then throw.
                            StatusList.Items.FindByValue("3").Selected = true;
                            // BindData appends the same clause again from StatusList, so the query
                            // holds it twice. Both copies match the same rows.
                            sqlwhere = " AND P.Status=" + Int32.Parse(StatusList.SelectedValue);
                            if (OKXRRequest.GetString("action") == "paylistbyid")
                            {
                                SeachType.Items.FindByText("商户ID").Selected = true;
                                // The userid query value fills the search box, so BindData filters
                                // by that merchant ID.
                                KeyWords.Text = OKXRRequest.GetInt("userid", 0).ToString();
                            }
                            BindData(sqlwhere);
                        }
                    }
        }
        private void BindData(string sqlwhere)
        {
            // Etime is moved one day later so that the strict < comparison keeps the whole end
            // day. For example, an end date of the 10th becomes midnight on the 11th.
            DateTime Stime = DateTime.Parse(StimeBox.Text.Trim());
            DateTime Etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
            // CurrentPage is zero-based. With PageSize 20, page 0 gives rows 1 to 20 and page 2
            // gives rows 41 to 60, which matches the BETWEEN on P_ROW.
            int StartRow = PBox1.CurrentPage * PBox1.PageSize + 1;
            int EndRow = PBox1.CurrentPage * PBox1.PageSize + PBox1.PageSize;
            string userName = null;

            if (StatusList.SelectedValue != "999")
            {
                sqlwhere = sqlwhere + " AND P.Status=" + Int32.Parse(StatusList.SelectedValue) + "";
            }
            // A search needs a field other than 999 and non-empty keywords. UserName is bound as
            // the @UserName parameter. Any other field is used as a numeric column named by the
            // list value, with ] doubled so that the name stays inside the brackets.
            if (SeachType.SelectedValue != "999" && KeyWords.Text.Trim() != "")
            {
                try
                {
                    if (SeachType.SelectedValue == "UserName")
                    {
                        userName = KeyWords.Text.Trim();
                        sqlwhere = sqlwhere + " and a.username=@UserName";
                    }
                    else
                    {
                        // A non-numeric keyword makes Int32.Parse throw. The empty catch then
                        // drops only the search clause, and the listing still binds.
                        int tryKey = Int32.Parse(KeyWords.Text.Trim());
                        sqlwhere = sqlwhere + " AND P.[" + SeachType.SelectedValue.Replace("]", "]]") + "] = " + tryKey;
                    }
                }
                catch
                {
                }
            }

            // The date bounds are written into the SQL as quoted DateTime.ToString() text, so the
            // current culture's date format must be one the database can read.
            sqlwhere = sqlwhere + " and  P.PayTime > '" + Stime + "' and P.PayTime<'" + Etime + "'" ;
            // ROW_NUMBER over P.id descending numbers the newest requests first, and the outer
            // query keeps only rows StartRow to EndRow.
            string sql = "SELECT * FROM \r\n" +
                        "	(SELECT A.ID as userid,A.UserName, A.PayeeName, A.Account, P.ID, P.Uid, P.Money, P.Status, P.PayTime,P.AddTime, P.Tax, P.Charges,ROW_NUMBER() OVER( order by P.id desc) AS P_ROW FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 ";

            if (sqlwhere.Trim() != "")
            {
                sql += sqlwhere;
            }

            sql += " )FF WHERE FF.P_ROW between " + StartRow + " AND " + EndRow + "";


            // The count and the sum use the same joins and the same sqlwhere as the page query, so
            // the pager total and TotalMoney cover every matching row, not only the page shown.
            // ISNULL makes the sum 0 when nothing matches.
            string sqlcount = "select ISNULL(COUNT(*),0) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1  " + sqlwhere;

            // UserNameParams builds a new array for each query because an ADO.NET SqlParameter
            // cannot belong to more than one command.
            int recordCount = Int32.Parse(OKXR.Common.Database.ExecuteScalar(CommandType.Text, sqlcount, UserNameParams(userName)).ToString());

            string sqltmoney = "select ISNULL(sum(P.Money),0) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 " + sqlwhere;
            // The f2 format gives two decimals, so 1234.5 is shown as 1234.50元.
            TotalMoney = double.Parse(OKXR.Common.Database.ExecuteScalar(CommandType.Text, sqltmoney, UserNameParams(userName)).ToString()).ToString("f2") + "元"; 

            DataTable dt = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sql, UserNameParams(userName)).Tables[0];

            PBox1.Total = recordCount;

            // StatusText is filled only for the four statuses tested below. Any other status
            // leaves it empty.
            dt.Columns.Add("StatusText");

            foreach (DataRow dr in dt.Rows)
            {
                if ((int)dr["Status"] == (int)PayStatus.等待审核)
                {
                    dr["StatusText"] = "<font color='#66CC00'>" + Enum.GetName(typeof(PayStatus), (int)dr["Status"]) + "</font>";
                }
                else if ((int)dr["Status"] == (int)PayStatus.审核未通过)
                {
                    dr["StatusText"] = "<font color='red'>" + Enum.GetName(typeof(PayStatus), (int)dr["Status"]) + "</font>";
                }
                else if ((int)dr["Status"] == (int)PayStatus.审核通过)
                {
                    dr["StatusText"] = "<a href=\"PayMoneyInfo.aspx?ID=" + dr["ID"].ToString() + "\">进行支付</a>";
                }
                else if ((int)dr["Status"] == (int)PayStatus.结算成功)
                {
                    dr["StatusText"] = "<font color='blue'>" + Enum.GetName(typeof(PayStatus), (int)dr["Status"]) + "</font>";
                }
            }

            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();

        }

        private SqlParameter[] UserNameParams(string userName)
        {
            if (userName == null)
            {
                return new SqlParameter[0];
            }
            return new SqlParameter[] { OKXR.Common.Database.MakeInParam("@UserName", SqlDbType.NVarChar, 0, userName) };
        }

        /// <summary>
        /// The search button passes an empty fragment, so the status clause is added only once,
        /// from StatusList, inside BindData.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData("");
        }
        /// <summary>
        /// Paging builds the status clause here as well, and BindData adds it again from
        /// StatusList. The two copies carry the same value.
        /// </summary>
        protected void Spliter_Click(object sender, EventArgs e)
        {
            string sqlwhere = string.Empty;
            if (StatusList.Text != "999") sqlwhere = sqlwhere + " AND P.Status=" + Int32.Parse(StatusList.Text);
            BindData(sqlwhere);
        }
    }
}

/*
 * Admin news list. On first load it fills the type dropdown from the newsType enum, handles a
 * delete command passed in the query string, and binds the grid filtered by the chosen type. The
 * search button and paging both rebind through BindData. A second button inserts a fixed
 * settlement notice dated today.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.Manage.News
{
    /// <summary>
    /// List 的摘要说明。
    /// </summary>
    public class List : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList ddl_type;
        protected Button Button1;
        protected Button Button2;
        protected GridView GridView1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Admin.chkAdmin(0);
            if (!IsPostBack)
            {
                // Each enum value becomes an item with the enum name as its text and the integer
                // as its value; items are added only on first load, so postbacks do not duplicate
                // them.
                foreach (Int32 i in Enum.GetValues(typeof(newsType)))
                {
                    ddl_type.Items.Add(
                        new ListItem(Enum.GetName(typeof(newsType), i), i.ToString())
                        );

                }
            }

            // Deletion needs cmd=del, a positive ID and a request that IsFromThisSite accepts; the
            // ID is read as an int before being joined into the SQL.
            if (OKXRRequest.GetString("cmd") == "del" && OKXRRequest.GetInt("ID", 0) > 0 && OKXRRequest.IsFromThisSite())
            {
                string sql = "DELETE FROM [News] WHERE [NewsID]=" + OKXRRequest.GetInt("ID", 0);
                Database.ExecuteNonQuery(CommandType.Text, sql);
            }
            // Binding runs on every load, including postbacks, so the grid reflects any deletion
            // made just above.
            BindData();
        }
        protected void BindData()
        {
            // The constant condition lets the optional type filter be appended with AND.
            string strSql = "SELECT * FROM [News] WHERE 1=1 ";
            SqlParameter[] pars = new SqlParameter[0];
            // A selected value of "0" skips the filter; any other value adds a parameterised
            // NewsType condition.
            if (ddl_type.SelectedValue != "0")
            {
                strSql += " AND NewsType=@newstype";
                pars = new SqlParameter[]
                {
                    Database.MakeInParam("@newstype", SqlDbType.Int, 4, ddl_type.SelectedValue)
                };
            }

            strSql += " ORDER BY NewsID DESC";
            DataTable table = Database.ExecuteDataset(CommandType.Text, strSql, pars).Tables[0];

            //增加 通知类型
            table.Columns.Add("TypeName");
            foreach (DataRow dr in table.Rows)
            {
                // The stored NewsType number is mapped back to its enum name for the display
                // column.
                dr["TypeName"] = Enum.GetName(typeof(newsType), int.Parse(dr["NewsType"].ToString()));
            }

            GridView1.DataSource = table.DefaultView;
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {

            string title, addTime;
            // The date comes from the server clock; for example, month 3 and day 15 give
            // "3月15日提现已出款请商户查收", used as both title and content.
            title = DateTime.Now.Month + "月" + DateTime.Now.Day + "日提现已出款请商户查收";

            int type = (int)newsType.结算公告;
            addTime = DateTime.Now.ToString();
            // New notices are inserted as neither red nor top.
            int iRed = 0, iTop = 0;
            string sqlAdd = string.Empty;

            sqlAdd = string.Format("INSERT INTO [news] (newstitle,newstype,newscontent,isred,istop,addtime) VALUES('{0}',{1},'{2}',{3},{4},'{5}')", title, type, title, iRed, iTop, addTime);

            int i = Database.ExecuteNonQuery(CommandType.Text, sqlAdd);
            // The success message and reload of List.aspx happen only when a row was inserted.
            if (i > 0)
            {
                MessageObject.ShowRedirect("操作成功！", "List.aspx");
            }
        }

        /// <summary>
        /// GridView的页索引发生变化后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // The grid is bound manually, so the new index must be set and the data rebound.
            this.GridView1.PageIndex = e.NewPageIndex;
            this.BindData();
        }




    }
}

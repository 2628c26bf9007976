/*
 * Management page that calls Admin.chkAdmin(0, 2, 1). On the first request it reads the Admin row
 * whose ID equals Session["Aid"] and keeps its UserName in username for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Manage
{
    public partial class Top : System.Web.UI.Page
    {
        protected string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0, 2, 1);
            if (!IsPostBack)
            {
                string query = "SELECT * FROM [Admin] WHERE [ID] = " + Session["Aid"];
                System.Data.Common.DbDataReader dataReader = Database.ExecuteReader(CommandType.Text, query);
                // Only the first row is read. When no row matches, username stays null.
                if (dataReader.Read())
                {
                    this.username = dataReader["UserName"].ToString();
                }
                // The reader is closed by hand here, because it is not wrapped in a using block.
                dataReader.Close();
            }
        }
    }
}

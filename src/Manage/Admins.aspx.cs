/*
 * Administrator account page. After a licence check and an admin-level check it lists active
 * admins in a grid. The cmd and ID query values either load an account into the form for editing
 * or mark it deleted. The button inserts a new admin, or updates the one named by ID, with an
 * MD5-hashed password, then redirects back to the list. BindView is the shared list refresh, used
 * on first load and by grid paging.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace WebPay.Manage
{
    public class Admins : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected System.Web.UI.WebControls.TextBox UserNameBox;
        protected System.Web.UI.WebControls.TextBox PassWordBox;
        protected System.Web.UI.WebControls.TextBox RelNameBox;
        protected System.Web.UI.WebControls.DropDownList LevelList;
        protected System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // When PayTimeout returns false, the page only writes a script that alerts that the
            // site licence has expired and sends the browser to the root.
            if (!AdUnion.Web.Encrypt.PayTimeout()) { Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>"); return; }
            // Level 0 is the only admin level passed as allowed for this page.
            AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
            if (!IsPostBack)
            {
                // Names become the text and numeric values become the item values, so edit mode
                // can select an item by the stored Level.
                foreach (int fvalue in Enum.GetValues(typeof(AdUnion.Web.AdminLevel)))
                {
                    LevelList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.AdminLevel), fvalue), fvalue.ToString()));
                }
                BindView();

                // Both cmd and ID must be present, and ID must parse as an int or int.Parse
                // throws.
                if (Request.QueryString["cmd"] != null && Request.QueryString["ID"] != null)
                {
                    int ID = int.Parse(Request.QueryString["ID"]);
                    if (Request.QueryString["cmd"] == "edit")
                    {
                        string sql = "SELECT * FROM [Admin] WHERE [ID] = " + ID;
                        System.Data.Common.DbDataReader dr = OKXR.Common.Database.ExecuteReader(CommandType.Text, sql);
                        if (dr.Read())
                        {
                            UserNameBox.Text = dr["UserName"].ToString();
                            RelNameBox.Text = dr["RelName"].ToString();
                            // The stored Level has to equal one of the enum values added above for
                            // FindByValue to find an item to select.
                            LevelList.Items.FindByValue(dr["Level"].ToString()).Selected = true;
                        }
                        dr.Close();
                    }
                    else if (Request.QueryString["cmd"] == "del" && OKXR.Common.OKXRRequest.IsFromThisSite())
                    {
                        // Deletion only sets Status to 1, and BindView lists Status 0 rows.
                        // BindView already ran above, so this response's grid still shows the row.
                        string sql2 = "UPDATE [Admin] SET [Status] = 1 WHERE [ID] = " + ID; 
                        OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, sql2);
                    }
                }
            }
        }
        private void BindView()
        {
            // Only Status 0 accounts are listed, newest ID first, and one fixed user name is left
            // out.
            string sql = "SELECT * FROM [Admin] WHERE  UserName !='veldelix' and Status=0 ORDER BY ID DESC";
            DataTable dt = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            dt.Columns.Add("LevelText");
            foreach (DataRow row in dt.Rows)
            {
                // Level is cast straight to int, so the column has to hold an int value.
                row["LevelText"] = Enum.GetName(typeof(AdUnion.Web.AdminLevel), (int)row["Level"]);
            }
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string user = UserNameBox.Text.Trim();
            string pass = PassWordBox.Text.Trim();
            string name = RelNameBox.Text.Trim();
            int levels = int.Parse(LevelList.SelectedValue);

            string sql = "";
            // All three parameters are always built, even when the SQL text below does not
            // reference @Password.
            SqlParameter[] sqlparams = new SqlParameter[]
            {
                OKXR.Common.Database.MakeInParam("@UserName", SqlDbType.NVarChar, 255, user),
                OKXR.Common.Database.MakeInParam("@Password", SqlDbType.NVarChar, 255, OKXR.Common.Utils.MD5(pass)),
                OKXR.Common.Database.MakeInParam("@RelName", SqlDbType.NVarChar, 255, name)
            };
            if (Request.QueryString["ID"] != null)
            {
                int ID =int.Parse(Request.QueryString["ID"]);
                sql = "UPDATE [Admin] SET [UserName] = @UserName";
                // On edit, a blank password keeps the stored hash, and only a non-blank one
                // replaces it.
                if (pass != "")
                {
                    sql += " ,[Password] = @Password";
                }
                sql += " ,[Level] = " + levels + " ,[RelName] = @RelName WHERE [ID] = " + ID + "";
            }
            else if (user != "" && pass != "")
            {
                // Insert needs both a user name and a password. New rows get Status 0, so they
                // appear in the list.
                sql = "INSERT INTO [Admin] ([UserName],[Password],[Level],[Status],[RelName]) VALUES (@UserName ,@Password," + levels + ",0,@RelName)";
            }
            // When neither branch applies, such as a new account with a blank name, nothing is
            // written but the page still redirects.
            if (sql != "") OKXR.Common.Database.ExecuteNonQuery(CommandType.Text, sql, sqlparams);
            Response.Redirect("Admins.aspx");
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The list is reloaded through BindView so the grid has data for the new page index.
            GridView1.PageIndex = e.NewPageIndex;
            BindView();
        }
    }
}

/*
 * Renders the admin list of registered websites as an HTML table string, with each site joined to
 * its owner's user name. The list can be filtered by status and by an optional keyword, and shows
 * newest first. Page_Load checks admin rights and fills the status dropdown on the first request.
 * When an ID query arrives from this site, it toggles that site's status and redirects back before
 * any listing is built. BindData builds the query and the markup into liststr, which the page
 * writes out. Button1_Click rebuilds it from the current filter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using AdUnion.Web;
using OKXR.Common;
      
namespace WebPay.Manage.User
{
    public class WebSiteList : System.Web.UI.Page
    {
        protected string liststr = string.Empty;
        protected HtmlForm form1;
        protected DropDownList StatusList;
        protected DropDownList SeachType;
        protected TextBox KeyWordBox;
        protected Button Button1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The admin check runs first, ahead of both the status toggle and the listing.
            AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
            if (!Page.IsPostBack)
            {
                // "999" is the value BindData treats as no status filter. It is added before the
                // enum values, so it is the first and default option.
                StatusList.Items.Add(new ListItem("—不限—", "999"));
                // Each WebSiteStatus member becomes an option whose text is its name and whose
                // value is its number. BindData parses that number back to int for @Status.
                foreach (int ty in Enum.GetValues(typeof(AdUnion.Web.WebSiteStatus)))
                {
                    StatusList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.WebSiteStatus), ty), ty.ToString()));
                }
            }
            // The toggle runs only when IsFromThisSite passes. int.Parse throws on a non-numeric
            // ID.
            if (Request.QueryString["ID"] != null && OKXRRequest.IsFromThisSite())
            {
                AdUnion.Web.WebSiteInfo ws = AdUnion.Web.WebSiteFactory.GetWebSiteInfoById(int.Parse(Request.QueryString["ID"]));
                // Status 0 and 2 both become 1, and any other status becomes 2. For example, a
                // site at 1 goes to 2, and clicking it again brings it back to 1.
                if (ws.Status == 0)
                {
                    ws.Status = 1;
                }
                else if (ws.Status == 2)
                {
                    ws.Status = 1;
                }
                else
                {
                    ws.Status = 2;
                }
                WebSiteFactory.UpdateWebSite(ws);
                // The redirect drops the ID query, so a reload does not toggle again.
                // Response.Redirect ends the request here, so BindData below is not reached on
                // this path.
                Response.Redirect("WebSiteList.aspx");
            }
            liststr = BindData();
        }
        private string BindData()
        {
            // "WHERE 1=1" lets every later filter be appended the same way, as " AND ...".
            string strSql = "SELECT W.ID, W.SiteName, W.Domain, W.Description, W.SiteType, W.AddTime, W.Status, W.Uid, A.UserName FROM ADUser AS A INNER JOIN WebSite AS W ON A.ID = W.Uid WHERE 1=1";
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (StatusList.SelectedValue != "999")
            {
                strSql += " AND W.Status=@Status";
                parameters.Add(Database.MakeInParam("@Status", SqlDbType.Int, 4, int.Parse(StatusList.SelectedValue)));
            }
            // The keyword filter applies only when a search column is chosen and the trimmed
            // keyword is not empty.
            if (SeachType.SelectedValue != "999" && KeyWordBox.Text.Trim() != "")
            {
                // Uid is matched by exact integer equality. If the keyword does not parse, the
                // empty catch leaves this filter out, so only the status filter applies.
                if (SeachType.SelectedValue == "Uid")
                {
                    try
                    {
                        strSql = strSql + " AND W." + SeachType.SelectedValue + " = " + int.Parse(KeyWordBox.Text.Trim()) + "";
                    }
                    catch { }
                }
                else
                {
                    // Other columns use LIKE with the keyword wrapped in %, so "abc" becomes
                    // "%abc%" and matches anywhere in the value. The column name is bracketed,
                    // with any ] doubled.
                    strSql = strSql + " AND W.[" + SeachType.SelectedValue.Replace("]", "]]") + "] LIKE @KeyWord";
                    parameters.Add(Database.MakeInParam("@KeyWord", SqlDbType.NVarChar, 200, "%" + KeyWordBox.Text.Trim() + "%"));
                }
            }
            strSql += " ORDER BY W.ID DESC";

            // Only the first result table is used. No matching rows gives an empty string.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql, parameters.ToArray()).Tables[0];

            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td align=\"center\" width=\"100\"><span class=\"TableRow1\">" + HttpUtility.HtmlEncode(dr["UserName"].ToString()) + "</span></td>");
                sb.Append("<td align=\"center\" width=\"100\"><span class=\"TableRow1\">" + dr["ID"].ToString() + "</span></td>");
                sb.Append("<td align=\"center\" width=\"100\"><span class=\"TableRow1\">" + HttpUtility.HtmlEncode(dr["SiteName"].ToString()) + "</span></td>");
                sb.Append("<td align=\"center\" width=\"200\"><span class=\"TableRow1\"><a href=\"http://" + HttpUtility.HtmlEncode(dr["Domain"].ToString()) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dr["Domain"].ToString()) + "</a></span></td>");
                sb.Append("<td align=\"center\" width=\"120\">" + HttpUtility.HtmlEncode(dr["Description"].ToString()) + "</a></td>");
                // Enum.GetName returns null for a number with no SiteType member, which
                // concatenates as empty text.
                sb.Append("<td align=\"center\"><span class=\"TableRow1\">" + Enum.GetName(typeof(AdUnion.Web.SiteType), (int)dr["SiteType"]) + "</span></td>");
                sb.Append("<td align=\"center\"><span class=\"TableRow1\">" + dr["AddTime"].ToString() + "</span></td>");
                // The status cell links to ?ID=..., which triggers the toggle in Page_Load.
                sb.Append("<td align=\"center\"><span class=\"TableRow1\"><a href=\"?ID=" + dr["ID"].ToString() + "\"><font color=\"#009900\">" + Enum.GetName(typeof(AdUnion.Web.WebSiteStatus), (int)dr["Status"]) + "</font></a></span></td>");
                sb.Append("</tr>");
            }
            return sb.ToString();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Page_Load has already built liststr in this request, so this replaces it using the
            // filter values posted with the click.
            liststr = BindData();
        }
    }
}

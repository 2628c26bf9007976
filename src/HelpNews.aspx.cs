/*
 * Shows a single help-news item in a repeater. The id comes from the newsid query value, and the
 * row comes from a per-id cache entry or from the News table. Each row then gets a TypeName
 * column, filled from the newsType enum, before binding.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using AdUnion.Web;
using OKXR.Common;
namespace WebPay
{
    public class HelpNews : Page
    {
        protected System.Web.UI.WebControls.Repeater rp_news;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The second argument is the default, and 0 makes BindData show the newest item
                // instead of a specific one.
                int newsid = OKXRRequest.GetInt("newsid", 0);
                BindData(newsid);
            }

        }

        private void BindData(int newsid)
        {

            DefaultCacheStrategy cache = new DefaultCacheStrategy();
            DataTable dt = null;
            if (cache.RetrieveObject("newid" + newsid) != null)
            {
                dt = cache.RetrieveObject("newid" + newsid) as DataTable;
            }
            else
            {
                string strQuery = "SELECT newstitle,newstype,newscontent,addtime FROM News WHERE newsid=@newsid";
                if (newsid == 0)
                {
                    // For id 0 the newest row by newsid is taken, and the @newsid parameter built
                    // below plays no part in this query.
                    strQuery = "SELECT TOP 1 newstitle,newstype,newscontent,addtime FROM News ORDER BY newsid DESC";
                }
                SqlParameter[] sqlparams = new SqlParameter[]
                {
                   Database.MakeInParam("@newsid",SqlDbType.Int,4,newsid)
                };
                dt = Database.ExecuteDataset(CommandType.Text, strQuery,sqlparams).Tables[0];
                dt.Columns.Add("TypeName");
                // Only non-empty results are cached, so an id with no matching row queries the
                // database on every request.
                if (dt.Rows.Count > 0)
                {
                    cache.AddObject("newid" + newsid, dt);
                }
            }
            // This runs after both branches, so cached and freshly loaded tables get TypeName the
            // same way.
            foreach (DataRow dr in dt.Rows)
            {
                dr["TypeName"] = Enum.GetName(typeof(newsType), int.Parse(dr["NewsType"].ToString()));
            }
            rp_news.DataSource = dt.DefaultView;
            rp_news.DataBind();
        }
    }
}

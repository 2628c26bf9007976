/*
 * Loads up to six news rows of the newsType.结算公告 kind, cuts each title to 22 characters with
 * Utils.CutString and binds the rows to Repeater1 on every load; the DataTable is kept in
 * DefaultCacheStrategy so later loads can skip the query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;

namespace WebPay.Controls
{
    public class jsgg : System.Web.UI.UserControl
    {
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            BindNews();
        }
        private void BindNews()
    {
        DefaultCacheStrategy cache = new DefaultCacheStrategy();
        System.Data.DataTable dt = null;
        
        // The key is "newlist" joined with 5, giving "newlist5"; a non-null cached object is
        // reused, otherwise the query runs and its table is stored under that key.
        if (cache.RetrieveObject("newlist" + 5) != null)
        {
            dt = cache.RetrieveObject("newlist" + 5) as System.Data.DataTable;
        }
        else
        {
            string strSql = string.Format("SELECT TOP 6 newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", (int)newsType.结算公告);
            dt = Database.ExecuteDataset(System.Data.CommandType.Text, strSql).Tables[0];
            cache.AddObject("newlist" + 5, dt);
        }
        foreach (DataRow row in dt.Rows)
        {
            row["newstitle"] = Utils.CutString(row["newstitle"].ToString(), 0, 22);
        }
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();

    }
    }
}

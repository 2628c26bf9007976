/*
 * Fills Repeater1 with up to five site-announcement news rows, pinned rows (istop) first and then
 * the newest by id. The rows come from the cache when present; otherwise they are read from the
 * database and cached. Each title is cut to 15 characters before binding.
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
    public partial class gg : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            BindNews();
        }

        /// <summary>
        /// 绑定新闻
        /// </summary>
        private void BindNews()
        {
           
            DefaultCacheStrategy _cs = new DefaultCacheStrategy();
            DataTable dt = null;
            // "newlist" + 6 becomes "newlist6", the same key AddObject stores under, so later
            // loads find the cached table.
            if (_cs.RetrieveObject("newlist" + 6) != null)
            {
                dt = _cs.RetrieveObject("newlist" + 6) as DataTable;
            }
            else
            {
                string strSql = string.Format("SELECT TOP 5 * FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", (int)newsType.网站公告);
                dt = OKXR.Common.Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
                _cs.AddObject("newlist6", dt);
            }

            foreach (DataRow dr in dt.Rows)
            {
                dr["newstitle"]= Utils.CutString(dr["newstitle"].ToString(), 0, 15) ;
            }
            this.Repeater1.DataSource = dt.DefaultView;
            this.Repeater1.DataBind();


        }
    }
}

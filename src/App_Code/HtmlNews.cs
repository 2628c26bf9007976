/*
 * Renders one news article page. The constructor loads the site's news template, and LoadTemplate
 * fills the header, footer and article placeholders, then applies the shared site tags from
 * BaseHtml and writes the result to the current response. Article rows come from a per-id cache
 * and are read from the News table only when the cache has no entry.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using OKXR.Common;
using OKXR.Utils;
using AdUnion.Web;

namespace WebPay.App_Code
{
    public class HtmlNews : BaseHtml
    {
        public HtmlNews()
        {
            PageStr = FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\news.html");
        }
        public void LoadTemplate(Int32 newsid)
        {
            PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\header.html"));
            PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile("Template\\" + webinfo.TemplateId + "\\footer.html"));

            //缓存读取

            DefaultCacheStrategy cache = new DefaultCacheStrategy();
            DataTable dt = null;

            // The cache key is "newid" plus the id, so id 0 is cached as "newid0" and keeps
            // serving whichever article was newest when it was first read.
            if (cache.RetrieveObject("newid" + newsid) != null)
            {
                dt = cache.RetrieveObject("newid" + newsid) as DataTable;
            }
            else
            {
                string sql = "SELECT newstitle,newstype,newscontent,addtime FROM News WHERE newsid=@newsid";
                // An id of 0 switches to the newest article by newsid; the @newsid parameter is
                // still passed, but that query does not use it.
                if (newsid == 0)
                {
                    sql = "SELECT TOP 1 newstitle,newstype,newscontent,addtime FROM News ORDER BY newsid DESC";
                }
                SqlParameter[] paramPairs = { Database.MakeInParam("@newsid", SqlDbType.Int, 4, newsid) };

                dt = Database.ExecuteDataset(CommandType.Text, sql, paramPairs).Tables[0];
                if (dt.Rows.Count == 0)
                {
                    HttpContext.Current.Response.StatusCode = 404;
                    // Response.End ends request processing by aborting the thread, so the
                    // dt.Rows[0] reads below are never reached with an empty table.
                    HttpContext.Current.Response.End();
                }
                dt.Columns.Add("TypeName");
                cache.AddObject("newid" + newsid,dt);
            }
            // A newsid with no row answers 404 above, before anything is cached under the id.
            PageStr = PageStr.Replace("{$title$}", dt.Rows[0]["newstitle"].ToString());
            // DataRow lookup by name ignores case, so "NewsType" finds the selected newstype
            // column. A number with no newsType member makes Enum.GetName return null, and Replace
            // then removes the placeholder.
            PageStr = PageStr.Replace("{$GroupName$}", Enum.GetName(typeof(newsType), int.Parse(dt.Rows[0]["NewsType"].ToString())));
            PageStr = PageStr.Replace("{$timer$}", dt.Rows[0]["addtime"].ToString());
            PageStr = PageStr.Replace("{$newsContent$}", dt.Rows[0]["newscontent"].ToString());

            // The site-wide passes run after the article text is inserted, so tags such as
            // {$Name$} written inside the article content are replaced too.
            BindTag();
            SingepageTag();
            HttpContext.Current.Response.Write(PageStr);

        }




    }
}

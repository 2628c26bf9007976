/*
 * Builds a page summary and first/previous/next/last links from the public fields, substituting
 * page numbers into url.
 */
using System;
using System.Text;

namespace OKXR.Common
{
    /// <summary>Page links: url holds {p} where the page number goes.</summary>
    public class Pager
    {
        public int page = 1;
        public int per = 10;
        public int total;
        public string url = "?page={p}";

        public string PagerString()
        {
            // A per of 0 or less gives a single page.
            int pages = per > 0 ? (total + per - 1) / per : 0;
            if (pages < 1) pages = 1;
            // Clamps the page into 1..pages: with total 45 and per 10, pages is 5 and page 9
            // renders as 5/5 with only first and previous links.
            int current = Math.Max(1, Math.Min(page, pages));
            StringBuilder sb = new StringBuilder();
            sb.Append("共" + total + "条 第" + current + "/" + pages + "页 ");
            if (current > 1)
                sb.Append("<a href=\"" + url.Replace("{p}", "1") + "\">首页</a> <a href=\"" + url.Replace("{p}", (current - 1).ToString()) + "\">上一页</a> ");
            if (current < pages)
                sb.Append("<a href=\"" + url.Replace("{p}", (current + 1).ToString()) + "\">下一页</a> <a href=\"" + url.Replace("{p}", pages.ToString()) + "\">尾页</a>");
            return sb.ToString();
        }
    }
}

using System;
using System.Web;

namespace AdUnion.Web
{
    /// <summary>The back-office admin check: Session["Aid"] and Session["Level"] are set by /Manage/Login.aspx.</summary>
    public class Admin
    {
        /// <summary>Lets the request on when the admin's level is one of those given (level 9 passes every check);
        /// else sends the whole frameset to the log-in page and ends the request.</summary>
        public static void chkAdmin(params int[] levels)
        {
            HttpContext context = HttpContext.Current;
            object aid = context.Session["Aid"], level = context.Session["Level"];
            if (aid != null && level != null && ((int)level == 9 || Array.IndexOf(levels, (int)level) > -1)) return;
            context.Response.Write("<script>top.location.href='/Manage/Login.aspx';</script>");
            context.Response.End();
        }
    }
}

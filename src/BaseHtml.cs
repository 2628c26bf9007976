/*
 * Base page for template-driven pages: it picks the site record from the request host, holds the
 * page text in PageStr, and provides passes that replace placeholder tags in that text. Subclasses
 * load a template into PageStr, insert their own parts, then call BindTag for site fields and QQ
 * markup, and SingepageTag for labels stored in the TempLabel table. TagBindNews expands GetList
 * tags through GetContentList and BindNews, which read and cache News rows. Each pass rewrites
 * PageStr in place, so the order of calls decides which tags later passes still see.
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
using OKXR.Utils;
using AdUnion.Web;
using System.Data.SqlClient;

namespace WebPay
{
    public class BaseHtml : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the page being built; each replace pass reads and overwrites it, and derived
        /// classes write it to the response at the end.
        /// </summary>
        protected String PageStr = string.Empty;
        /// <summary>
        /// Resolved from the request host for each new instance, before the constructor body runs.
        /// </summary>
        protected WebInfo webinfo = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
        public BaseHtml()
        {
            // When the host lookup gives ID 0, the site with ID 1 is used instead.
            if (webinfo.ID == 0)
            {
                webinfo = WebInfoFactory.GetWebInfoById(1);
            }
        }

        /// <summary>
        /// 方法已废弃
        /// </summary>
        private string Article_List(string ColID, string Top, string where, string wordsum)
        {
            return "";
        }
        /// <summary>
        /// 加载新闻
        /// </summary>
        private string BindNews(int ID, int wordsum, int line)
        {
            // Builds one "<p>" line per news row of the given type. The settlement announcement
            // type is forced to 5 rows and rendered as plain text; every other type becomes a link
            // to ReadNews.aspx followed by the MM-dd of AddTime.
            DefaultCacheStrategy cache = new DefaultCacheStrategy();
            DataTable dt = null;
            string addtxt = string.Empty;
            if (ID == (int)newsType.结算公告)
            {
                line = 5;
            }
            // The key includes the row count, so type 2 with 8 lines is cached as "newlist2_8".
            // Settlement announcements always land on a key ending in "_5" because line is
            // overwritten before the key is built.
            if (cache.RetrieveObject("newlist" + ID + "_" + line) != null)
            {
                dt = cache.RetrieveObject("newlist" + ID + "_" + line) as DataTable;
            }
            else
            {
                string sql = string.Format("SELECT TOP " + line + " newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", ID);
                dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
                cache.AddObject("newlist" + ID + "_" + line, dt);
            }

            foreach (DataRow row in dt.Rows)
            {
                row["newstitle"] = Utils.CutString(row["newstitle"].ToString(), 0, wordsum);

                if (ID == (int)newsType.结算公告)
                {
                    addtxt += "<p>" + row["newstitle"] + "</p>\n";
                }
                else
                {
                    addtxt += "<p><a href=\"/ReadNews.aspx?newsid=" + row["newsid"] + "\">" + row["newstitle"] + "</a><span>" + Convert.ToDateTime(row["addtime"].ToString()).ToString("MM-dd") + "</span></p>\n";
                }
            }
            return addtxt;

        }
        /// <summary>
        /// 替换模板基本标签
        /// </summary>
        protected void BindTag()
        {
            // Fills the fixed site placeholders from webinfo. Only the site ID varies in the
            // contact script path; for example, site 7 gives "/Template/default/js/7qqservice.js".
            PageStr = PageStr.Replace("{$dir$}", "/template/" + webinfo.TemplateId.ToString());
            PageStr = PageStr.Replace("{$code$}", webinfo.Code);
            PageStr = PageStr.Replace("{$copyright$}", webinfo.Footer);
            PageStr = PageStr.Replace("{$Domain$}", webinfo.Domain);
            PageStr = PageStr.Replace("{$Name$}", webinfo.Name);
            PageStr = PageStr.Replace("{$Logo$}", "<img src='/logo/logo.gif' alt='" + webinfo.Name + "'/>");
            PageStr = PageStr.Replace("{$ContactQQ$}", "<script src=\"/Template/default/js/" + webinfo.ID + "qqservice.js\" type=\"text/javascript\"></script>");
            PageStr = PageStr.Replace("{$Phone$}", webinfo.Phone);
            PageStr = PageStr.Replace("{$Contact$}", htmlContact());

            // The loop passes run after the single tags. Only text between the Loop tags is
            // repeated per entry, so a {$QQ$} outside a Loop block is left as is.
            QQjsList();
            QQkfList();
        }

        /// <summary>
        /// 使用循环获取新闻列表
        /// </summary>
        private string GetContentList(string[] Parameter)
        {
            string lines = string.Empty;
            int i = 0;
            // Needs at least three comma-separated parts: news type, title length and line count.
            // Any further parts are ignored.
            if (Parameter.Length < 3)
            {
                return "<li>标签参数应该有1个，即有10个英文逗号</li>";
            }

            for (i = 0; i < 3; i++)
            {
                // Each of the first three parts must pass Utils.IsNumberId or be exactly "-1". The
                // first failing part is reported by its 1-based position; for example,
                // "{$GetList(1,x,8)$}" reports the 2nd.
                if (Utils.IsNumberId(Parameter[i]) == false && Parameter[i] != "-1")
                {
                    return "<li>第 " + (i + 1) + " 个参数应为数字</li>";
                }
            }

            string NewsType = Parameter[0];
            string wordsum = Parameter[1];
            lines = Parameter[2];

            return BindNews(int.Parse(NewsType), int.Parse(wordsum), int.Parse(lines));
        }

        protected String htmlContact()
        {
            // Builds two spans, technical contacts from Jsqq first and then service contacts from
            // Kfqq. Each entry becomes a QQ chat link with a status image, followed by the name,
            // the number and a line break.
            String AddTxt = "<span>";
            // Each Jsqq and Kfqq entry is "name,number" separated by "|" (an empty list gives no
            // entries); an entry without a comma throws IndexOutOfRange.
            String[] jsArrayQQ = webinfo.Jsqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string qq in jsArrayQQ)
            {
                AddTxt = AddTxt + "<a href=\"tencent://message/?uin=" + qq.Split(',')[1] + "&amp;Menu=yes\" title=\"" + qq.Split(',')[1] + "\"><img border='0' src='http://wpa.qq.com/pa?p=2:" + qq.Split(',')[1] + ":42' alt='点击这里给我发消息' title='点击这里给我发消息'></a>" + qq.Split(',')[0] + qq.Split(',')[1] + "<br/>";
            }
            AddTxt += "</span><span>";
            String[] kfArrayQQ = webinfo.Kfqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string qq in kfArrayQQ)
            {
                AddTxt = AddTxt + "<a href=\"tencent://message/?uin=" + qq.Split(',')[1] + "&amp;Menu=yes\" title=\"" + qq.Split(',')[1] + "\"><img border='0' src='http://wpa.qq.com/pa?p=2:" + qq.Split(',')[1] + ":42' alt='点击这里给我发消息' title='点击这里给我发消息'></a>" + qq.Split(',')[0] + qq.Split(',')[1] + "<br/>";
            }
            return AddTxt + "</span>";
        }
        /// <summary>
        /// 加载技术QQ在线
        /// </summary>
        protected string JSQQ()
        {
            // Emits one JavaScript statement per Jsqq entry, assigning list markup to theAds[1],
            // theAds[2] and so on, with the slashes in the tencent link escaped.
            string code = string.Empty;
            int s = 1;
            string[] jsArray = webinfo.Jsqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string t in jsArray)
            {
                code = code + "theAds[" + s + "]='<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + t.Split(',')[1] + "&amp;Menu=yes\" title=\"" + t.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + t.Split(',')[0] + "" + t.Split(',')[1] + "</a></li>'\r\n";
                s = s + 1;
            }
            return code;

        }
        /// <summary>
        /// 加载客服QQ在线
        /// </summary>
        protected string KFQQ()
        {
            string code = string.Empty;
            int s = 1;
            string[] kfArray = webinfo.Kfqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string t in kfArray)
            {
                code = code + "<li class=\"odd\"><a href=\"tencent:\\/\\/message/?uin=" + t.Split(',')[1] + "&amp;Menu=yes\" title=\"" + t.Split(',')[1] + "\"><img border=\"0\" src=\"/Template/default/Style/qq.gif\"  />" + t.Split(',')[0] + "" + t.Split(',')[1] + "</a></li>";
                s = s + 1;
            }
            return code;
        }
        /// <summary>
        /// 循环技术qq
        /// </summary>
        protected void QQjsList()
        {
            string loopTemp = string.Empty;
            int pos = 0;
            // Only the first opening tag is located. That tag is 18 characters and the closing tag
            // is 19, so the body runs from pos+18 to posEnd, and the whole block is the body
            // length plus 37; a 10-character body gives a 47-character temp. If the closing tag is
            // missing, posEnd is -1 and Substring throws.
            pos = PageStr.IndexOf("{$Loop type='技术'$}");
            if (pos > -1)
            {
                string temp = string.Empty;
                pos = pos + 18;
                int posEnd = PageStr.IndexOf("{$/Loop type='技术'$}", pos);
                loopTemp = PageStr.Substring(pos, posEnd - pos);
                temp = PageStr.Substring(pos - 18, posEnd - pos + 37);
                string addTemp = string.Empty;
                string[] jsArray = webinfo.Jsqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string qq in jsArray)
                {
                    addTemp += loopTemp.Replace("{$QQ$}", qq.Split(',')[1]).Replace("{$QQName$}", qq.Split(',')[0]);
                }
                PageStr = PageStr.Replace(temp, addTemp);
            }

        }
        /// <summary>
        /// 循环客服qq
        /// </summary>
        protected void QQkfList()
        {
            string loopTemp = string.Empty;
            int pos = 0;
            // Follows the same layout as QQjsList but for the service block, filled from Kfqq; the
            // 18 and 19 tag lengths also hold here because both type names are two characters.
            pos = PageStr.IndexOf("{$Loop type='客服'$}");
            if (pos > -1)
            {
                string temp = string.Empty;
                pos = pos + 18;
                int posEnd = PageStr.IndexOf("{$/Loop type='客服'$}", pos);
                loopTemp = PageStr.Substring(pos, posEnd - pos);
                temp = PageStr.Substring(pos - 18, posEnd - pos + 37);
                string addTemp = string.Empty;
                string[] kfArray = webinfo.Kfqq.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string qq in kfArray)
                {
                    addTemp += loopTemp.Replace("{$QQ$}", qq.Split(',')[1]).Replace("{$QQName$}", qq.Split(',')[0]);
                }
                PageStr = PageStr.Replace(temp, addTemp);
            }
        }
        protected void SingepageTag()
        {
            // The TempLabel query runs only when some {$ey tag is present. Each row's trimmed
            // title forms a tag; for example, a title "about" replaces {$eyabout$} with that row's
            // trimmed content.
            if (PageStr.IndexOf("{$ey") > -1)
            {
                string singepageSql = "select title,content from TempLabel";
                DataTable singepageDT = Database.ExecuteDataset(CommandType.Text, singepageSql).Tables[0];
                for (int i = 0; i < singepageDT.Rows.Count; i++)
                {
                    PageStr = PageStr.Replace("{$ey" + singepageDT.Rows[i][0].ToString().Trim() + "$}", singepageDT.Rows[i][1].ToString().Trim());
                }
            }
        }
        /// <summary>
        /// 循环替换文章标签
        /// </summary>
        protected void TagBindNews()
        {
            string tagtemp = "{$GetList(";
            int pos = 1;
            int startpos = 0;
            // Each pass searches from the start of PageStr, and the loop ends when no {$GetList(
            // is left. A tag without a closing )$} makes tempendPos -1, and the Substring call
            // then throws.
            while (pos > -1)
            {
                pos = PageStr.IndexOf(tagtemp);
                if (pos > -1)
                {
                    startpos = pos;
                    int tempendPos = PageStr.IndexOf(")$}", startpos);
                    // For example, "{$GetList(1,20,8)$}" gives args "1,20,8", which GetContentList
                    // passes on as BindNews(1, 20, 8).
                    string args = PageStr.Substring(startpos + tagtemp.Length, tempendPos - (startpos + tagtemp.Length));
                    string[] parameters = args.Split(',');
                    string list = GetContentList(parameters);
                    int listLength = list.Length;
                    // The whole tag, including its 3-character ")$}", is cut out and the list
                    // markup is put in its place.
                    PageStr = PageStr.Substring(0, startpos) + list + PageStr.Substring(tempendPos + 3);
                    startpos = startpos + listLength;

                }
            }
        }
    }
}

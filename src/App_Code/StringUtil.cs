/*
 * Static string helpers for the pages: one checks the session login name, and the others move text
 * between raw and HTML-escaped forms. replace escapes raw text for display, and GetHtmlEditReplace
 * undoes those substitutions. InputText trims and shortens short input, strips tags, and doubles
 * single quotes.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebPay.App_Code
{
    public class StringUtil
    {
        
        /// <summary>
        /// Returns true only when the session value "loginname" exists and its string form equals
        /// "admin" exactly, with case counted. A missing value gives false.
        /// </summary>
        public static bool getAdminLoign()
        {
            bool isAdmin = false;
            if (HttpContext.Current.Session["loginname"] != null && HttpContext.Current.Session["loginname"].ToString() == "admin")
            {
                isAdmin = true;
            }
            return isAdmin;
        }

        /// <summary>
        /// 将编辑器过滤字符html 转成html 
        /// </summary>
        /// <param name="theString"></param>
        /// <returns></returns>
        public static string GetHtmlEditReplace(string theString)
        {
            // The substitutions run in order, so each Replace sees the output of the ones before
            // it. &amp; is decoded last, so "&amp;gt;" becomes "&gt;" and not ">".
            theString = theString.Replace("&gt;", ">");
            theString = theString.Replace("&lt;", "<");
            theString = theString.Replace("&nbsp;", " ");
            theString = theString.Replace(" &nbsp;", "  ");
            theString = theString.Replace("&quot;", "\"");
            theString = theString.Replace("&#39;", "'");
            theString = theString.Replace("<br/> ", "\n");
            theString = theString.Replace("&amp;", "&");
            return theString;
        }

        /// <summary>
        /// 短字符过滤
        /// </summary>
        /// <param name="text"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string InputText(string text, int maxLength)
        {
            // text must not be null, because Trim is called before the empty check. A string of
            // only whitespace returns string.Empty.
            text = text.Trim();

            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // The cut happens before the regex steps, so maxLength limits the raw input and not
            // the result. For example, maxLength 5 on "ab<br>cd" keeps "ab<br". That fragment has
            // no closing ">", so neither tag pattern below matches it and it stays in the output.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            text = Regex.Replace(text, "[\\s]{2,}", " ");	//two or more spaces

            text = Regex.Replace(text, "(<[b|B][r|R]/*>)+|(<[p|P](.|\\n)*?>)", "\n");	//<br>

            text = Regex.Replace(text, "(\\s*&[n|N][b|B][s|S][p|P];\\s*)+", " ");	//&nbsp;

            text = Regex.Replace(text, "<(.|\\n)*?>", string.Empty);	//any other tags

            // Each single quote is doubled, so "it's" becomes "it''s".
            text = text.Replace("'", "''");	//replace single quotes

            return text;
        }


        public static string replace(string theString)
        {
            // & is escaped first so the entities made by the later steps are not escaped again.
            // The single-space rule also catches the space left by the double-space rule, so "a
            // b" becomes "a &nbsp;b" and then "a&nbsp;&nbsp;b".
            theString = theString.Replace("&", "&amp;");
            theString = theString.Replace(">", "&gt;");
            theString = theString.Replace("<", "&lt;");
            theString = theString.Replace("  ", " &nbsp;");
            theString = theString.Replace(" ", "&nbsp;");
            theString = theString.Replace("\"", "&quot;");
            theString = theString.Replace("'", "&#39;");
            // This runs after the space rules, so the trailing space in "<br/> " is kept, and that
            // is the exact form GetHtmlEditReplace looks for.
            theString = theString.Replace("\n", "<br/> ");
            return theString;
        }



    }
}

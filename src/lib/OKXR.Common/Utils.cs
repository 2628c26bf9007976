/*
 * Static helpers for string slicing, number checks, date text, MD5 hashing and cookies on the
 * current HTTP request and response.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace OKXR.Common
{
    public class Utils
    {
        /// <summary>At most length characters of str from startIndex; "" past its end.</summary>
        public static string CutString(string str, int startIndex, int length)
        {
            if (str == null || startIndex >= str.Length) return "";
            // A negative or overlong length is cut to the rest of the string: CutString("abcdef",
            // 4, 5) returns "ef".
            if (length < 0 || startIndex + length > str.Length) length = str.Length - startIndex;
            return str.Substring(startIndex, length);
        }

        /// <summary>True for a positive whole number.</summary>
        public static bool IsNumberId(string str)
        {
            // Rejects zero, signs and leading zeros: "12" passes, while "0" and "012" do not.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[1-9][0-9]*$");
        }

        public static string FormatDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>Today's date moved by the given number of days, as yyyy-MM-dd.</summary>
        public static string GetDateTime(int relativeday)
        {
            return DateTime.Now.AddDays(relativeday).ToString("yyyy-MM-dd");
        }

        /// <summary>The upper-case hex MD5 of the text's UTF-8 bytes.</summary>
        public static string MD5(string str)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // Null hashes as the empty string.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                StringBuilder sb = new StringBuilder();
                // Each byte becomes two upper-case hex digits, giving 32 characters.
                foreach (byte b in hash) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        public static void WriteCookie(string strName, string strValue)
        {
            // Reuses the incoming cookie object when one exists; no Expires is set, so the browser
            // keeps the cookie only for the session.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[strName] ?? new HttpCookie(strName);
            cookie.Value = strValue;
            cookie.Path = "/";
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        public static void WriteCookie(string strName, string strValue, int expires)
        {
            HttpCookie cookie = new HttpCookie(strName, strValue);
            cookie.Path = "/";
            // The expires value counts minutes from now; a negative value asks the browser to
            // delete the cookie.
            cookie.Expires = DateTime.Now.AddMinutes(expires);
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        public static string GetCookie(string strName)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[strName];
            // Returns "" when the cookie is absent, so callers never see null.
            return cookie == null || cookie.Value == null ? "" : cookie.Value;
        }
    }
}

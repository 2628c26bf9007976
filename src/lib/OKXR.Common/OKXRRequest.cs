using System;
using System.Web;

namespace OKXR.Common
{
    /// <summary>Reads the current request: query string and form values, host, client address.</summary>
    public class OKXRRequest
    {
        /// <summary>True when the request is a POST.</summary>
        public static bool IsPost()
        {
            return HttpContext.Current.Request.HttpMethod.Equals("POST", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when the browser came from a page of this site (not from a link or form of another site).</summary>
        public static bool IsFromThisSite()
        {
            Uri from = HttpContext.Current.Request.UrlReferrer;
            return from != null && from.Host.Equals(HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The query-string value, else the form value, else "".</summary>
        public static string GetString(string strName)
        {
            HttpRequest request = HttpContext.Current.Request;
            string value = request.QueryString[strName];
            if (value == null) value = request.Form[strName];
            return value ?? "";
        }

        /// <summary>The value as a number, or defValue when it is absent or not a number.</summary>
        public static int GetInt(string strName, int defValue)
        {
            int value;
            return int.TryParse(GetString(strName).Trim(), out value) ? value : defValue;
        }

        /// <summary>The host the browser asked for, lower case, without the port.</summary>
        public static string GetHost()
        {
            return HttpContext.Current.Request.Url.Host.ToLower();
        }

        public static string GetIP()
        {
            HttpRequest request = HttpContext.Current.Request;
            string ip = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (string.IsNullOrEmpty(ip)) ip = request.UserHostAddress;
            return string.IsNullOrEmpty(ip) ? "127.0.0.1" : ip.Split(',')[0].Trim();
        }
    }
}

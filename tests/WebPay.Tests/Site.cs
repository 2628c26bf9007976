using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebPay.Tests
{
    /// <summary>A browser for the started site: keeps cookies, and posts a WebForms form back with its hidden fields.</summary>
    public class Browser
    {
        public const string Root = "http://127.0.0.1:8080";
        readonly HttpClient client;
        public string Html = "";
        public string Url = "";

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Root + path).Result);
        }

        /// <summary>Posts plain fields (no WebForms state) to a page.</summary>
        public string Post(string path, IDictionary<string, string> fields)
        {
            return Read(client.PostAsync(Root + path, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>Posts the page last read back to itself: its hidden fields, plus the given ones.</summary>
        public string PostBack(IDictionary<string, string> fields)
        {
            var all = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (name.Success) all[name.Groups[1].Value] = WebUtility.HtmlDecode(value.Success ? value.Groups[1].Value : "");
            }
            foreach (var f in fields) all[f.Key] = f.Value;
            return Read(client.PostAsync(Url, new FormUrlEncodedContent(all)).Result);
        }

        string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.ToString();
            Html = response.Content.ReadAsStringAsync().Result;
            if ((int)response.StatusCode >= 500) throw new Exception(Url + " answered " + (int)response.StatusCode + ":\n" + Html);
            return Html;
        }
    }

    /// <summary>The site's database, for the rows a test needs (orders come from other hosts).</summary>
    public static class Db
    {
        const string Connection = "Server=127.0.0.1;Port=3307;Database=webpay;User ID=webpay;Password=webpay;Character Set=utf8mb4";

        public static object Scalar(string sql, params object[] values)
        {
            using (var conn = new MySqlConnection(Connection))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>A name no earlier run has used.</summary>
        public static string Unique(string prefix)
        {
            return prefix + DateTime.Now.ToString("HHmmssfff");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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

        /// <summary>host: the Host header to send (a promoter's own domain), else the address's.</summary>
        public Browser(string host = null)
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            if (host != null) client.DefaultRequestHeaders.Host = host;
            client.DefaultRequestHeaders.Referrer = new Uri(Root + "/");
        }

        /// <summary>Fetches the verification-code image (it sets Session["CCode"]) and reads its four letters by
        /// matching each place against every letter drawn the way /ValidateCode.aspx draws them.</summary>
        public string Code()
        {
            using (var img = new Bitmap(new MemoryStream(client.GetByteArrayAsync(Root + "/ValidateCode.aspx").Result)))
            using (var font = new Font("DejaVu Sans Mono", 12, FontStyle.Bold))
            {
                string code = "";
                for (int i = 0; i < 4; i++)
                {
                    char best = '?';
                    int bestDiff = int.MaxValue;
                    for (char c = 'A'; c <= 'Z'; c++)
                        using (var glyph = new Bitmap(img.Width, img.Height))
                        using (var g = Graphics.FromImage(glyph))
                        {
                            g.Clear(Color.White);
                            g.DrawString(c.ToString(), font, Brushes.DarkBlue, 2 + i * 14, 2);
                            int diff = 0;
                            for (int x = 2 + i * 14; x < Math.Min(img.Width, 16 + i * 14); x++)
                                for (int y = 0; y < img.Height; y++)
                                    if ((glyph.GetPixel(x, y).R < 128) != (img.GetPixel(x, y).R < 128)) diff++;
                            if (diff < bestDiff) { bestDiff = diff; best = c; }
                        }
                    code += best;
                }
                return code;
            }
        }

        /// <summary>A new active agent (password "pw123456") with this balance, logged in at /User/login.aspx.</summary>
        public static Browser Agent(out int uid, decimal money = 0)
        {
            string name = Db.Unique("gm");
            uid = Convert.ToInt32(Db.Scalar("INSERT INTO ADUser (UserName, Password, Status, Money) VALUES (@p0, @p1, 1, @p2); SELECT LAST_INSERT_ID()", name, Db.Md5("pw123456"), money));
            var b = new Browser();
            b.Post("/User/login.aspx", new Dictionary<string, string> { { "username", name }, { "password", "pw123456" } });
            return b;
        }

        /// <summary>An admin logged in at /Manage/Login.aspx (by default the seeded level-9 one).</summary>
        public static Browser Admin(string user = "admin", string password = "admin888")
        {
            var b = new Browser();
            b.Get("/Manage/Login.aspx");
            b.PostBack(new Dictionary<string, string> { { "UserNameBox", user }, { "PassWordBox", password }, { "Button1", "登录" } });
            return b;
        }

        /// <summary>The admin clears the cached news lists, as after any news edit.</summary>
        public static void ClearCache()
        {
            var admin = Admin();
            admin.Get("/Manage/SetCahce.aspx");
            admin.PostBack(new Dictionary<string, string> { { "Button1", "清除缓存" } });
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Root + path).Result);
        }

        /// <summary>Opens a page the way a link or image on another site does: with that site as the Referer.</summary>
        public string GetFromElsewhere(string path)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Root + path);
            request.Headers.Referrer = new Uri("http://elsewhere.example/");
            return Read(client.SendAsync(request).Result);
        }

        /// <summary>Whether the site answers 200 for a file that a page names; the page last read stays.</summary>
        public bool Serves(string path)
        {
            return client.GetAsync(Root + path).Result.StatusCode == HttpStatusCode.OK;
        }

        /// <summary>Posts plain fields (no WebForms state) to a page.</summary>
        public string Post(string path, IDictionary<string, string> fields)
        {
            return Read(client.PostAsync(Root + path, Form(fields)).Result);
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
            return Read(client.PostAsync(Url, Form(all)).Result);
        }

        /// <summary>Posts the page last read back as multipart/form-data: its hidden fields, the given ones and one file.</summary>
        public string PostBackFile(IDictionary<string, string> fields, string fileField, string fileName, byte[] file)
        {
            var form = new MultipartFormDataContent();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (name.Success && !fields.ContainsKey(name.Groups[1].Value))
                    form.Add(new StringContent(WebUtility.HtmlDecode(value.Success ? value.Groups[1].Value : "")), name.Groups[1].Value);
            }
            foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
            form.Add(new ByteArrayContent(file), fileField, fileName);
            return Read(client.PostAsync(Url, form).Result);
        }

        /// <summary>The fields URL-encoded (FormUrlEncodedContent refuses a value as long as a big __VIEWSTATE).</summary>
        static HttpContent Form(IDictionary<string, string> fields)
        {
            var body = new System.Text.StringBuilder();
            foreach (var f in fields) body.Append(body.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
            return new StringContent(body.ToString(), System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
        }

        string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.ToString();
            client.DefaultRequestHeaders.Referrer = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            if ((int)response.StatusCode >= 500) throw new Exception(Url + " answered " + (int)response.StatusCode + ":\n" + Html);
            return Html;
        }
    }

    /// <summary>The site's database, for the rows a test needs (orders come from other hosts).</summary>
    public static class Db
    {
        const string Connection = "Server=127.0.0.1;Port=3307;Database=webpay;User ID=webpay;Password=webpay;Character Set=utf8mb4;No Backslash Escapes=true";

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

        /// <summary>The upper-case hex MD5 that the site stores passwords as.</summary>
        public static string Md5(string s)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s))).Replace("-", "");
        }

        static string lastStamp = "";

        /// <summary>A name no earlier run (nor an earlier call) has used.</summary>
        public static string Unique(string prefix)
        {
            string stamp;
            do stamp = DateTime.Now.ToString("HHmmssfff"); while (stamp == lastStamp);
            lastStamp = stamp;
            return prefix + stamp;
        }
    }
}

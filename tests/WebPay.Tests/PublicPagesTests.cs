/*
 * Checks the public pages that any visitor can open: news and help lists, single articles,
 * template pages, rates, order search, site maps and the announcement boxes. News seeds rows of a
 * given type and returns their IDs, and OnlyType uses the database to prove that every news link
 * in a piece of HTML has one type. The tests add rows straight through Db and read the pages with
 * a fresh Browser, so no log-in is involved.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    public class PublicPagesTests
    {
        static string News(string title, int type)
        {
            // Titles come from Db.Unique, so the lookup by title below finds exactly the new row.
            Db.Scalar("INSERT INTO News (NewsTitle, NewsType, NewsContent) VALUES (@p0, @p1, @p2)", title, type, "内容" + title);
            return Db.Scalar("SELECT NewsID FROM News WHERE NewsTitle=@p0", title).ToString();
        }

        /// <summary>
        /// At least one news link must be present, and each linked ID is looked up to check that
        /// its NewsType matches.
        /// </summary>
        static void OnlyType(string html, int type)
        {
            var links = Regex.Matches(html, "ReadNews.aspx\\?newsid=(\\d+)");
            Assert.NotEmpty(links);
            foreach (Match m in links)
                Assert.Equal(type, Convert.ToInt32(Db.Scalar("SELECT NewsType FROM News WHERE NewsID=@p0", m.Groups[1].Value)));
        }

        [Fact]
        public void NewsListShows13APageAndItsPagerReachesTheRest()
        {
            var ids = new List<string>();
            string p = Db.Unique("列表");
            // Fifteen type-3 items, added in order; ids[14] is the last one added.
            for (int i = 1; i <= 15; i++) ids.Add(News(p + "_" + i, 3));
            var b = new Browser();
            string page1 = b.Get("/News_List.aspx?ID=3");
            // The first page holds 13 links, and the newest item must be among them while the
            // second-oldest is not.
            Assert.Equal(13, Regex.Matches(page1, "ReadNews.aspx\\?newsid=").Count);
            Assert.Contains("newsid=" + ids[14] + "\"", page1);
            Assert.DoesNotContain("newsid=" + ids[1] + "\"", page1);
            // Follows the pager's own page-2 link. Its href is relative, so "/" is put in front of
            // it.
            string page2 = b.Get("/" + Regex.Match(page1, "href=\"([^\"]*page=2)\"").Groups[1].Value);
            // The two oldest items, 15 − 13 = 2, must be on page 2.
            Assert.Contains("newsid=" + ids[0] + "\"", page2);
            Assert.Contains("newsid=" + ids[1] + "\"", page2);
            Assert.DoesNotContain("newsid=" + ids[14] + "\"", page2);
        }

        [Fact]
        public void ReadNewsShowsTheArticle()
        {
            string t = Db.Unique("文章");
            string html = new Browser().Get("/ReadNews.aspx?newsid=" + News(t, 3));
            Assert.Contains("<h2>" + t + "</h2>", html);
            // Type 3 is shown under the category "新闻动态".
            Assert.Contains("<p>新闻动态 ", html);
            Assert.Contains("<div>内容" + t + "</div>", html);
            // An ID 1000 past the highest one does not exist yet. The page must show no article,
            // and Read throws on any 5xx.
            int next = Convert.ToInt32(Db.Scalar("SELECT MAX(NewsID) FROM News")) + 1000;
            Assert.DoesNotContain("<h2>", new Browser().Get("/ReadNews.aspx?newsid=" + next));
            // The help page must also survive a missing ID; Read's 5xx check is the only check
            // here.
            new Browser().Get("/HelpNews.aspx?newsid=" + next);
            Db.Scalar("INSERT INTO News (NewsID, NewsTitle, NewsType, NewsContent) VALUES (@p0, @p1, 3, 'x')", next, t + "2");
            // Once that ID exists, the article must show, so an earlier miss must not be
            // remembered.
            Assert.Contains("<h2>" + t + "2</h2>", new Browser().Get("/ReadNews.aspx?newsid=" + next));
        }

        [Fact]
        public void HelpListsType6AndHelpNewsShowsTheItem()
        {
            string t = Db.Unique("帮助");
            string id = News(t, 6);
            var b = new Browser();
            string list = b.Get("/help.aspx");
            Assert.Contains("<span id=\"lbtypename\">帮助中心</span>", list);
            Assert.Contains("<a href=\"/HelpNews.aspx?newsid=" + id + "\">" + t + "</a>", list);
            string item = b.Get("/HelpNews.aspx?newsid=" + id);
            Assert.Contains("<h2>" + t + "</h2>", item);
            Assert.Contains("内容" + t, item);
        }

        [Fact]
        public void TemplatePagesFillTheirLabels()
        {
            string was = Db.Scalar("SELECT content FROM TempLabel WHERE title='agent'").ToString();
            string text = Db.Unique("加盟说明");
            // The agent label is swapped for a unique text and put back in finally, so a failed
            // assertion cannot leave it changed.
            Db.Scalar("UPDATE TempLabel SET content=@p0 WHERE title='agent'", text);
            try { Assert.Contains("<div>" + text + "</div>", new Browser().Get("/dranelia/agent.aspx")); }
            finally { Db.Scalar("UPDATE TempLabel SET content=@p0 WHERE title='agent'", was); }
            foreach (var u in new[] { "/Issue.aspx", "/dranelia/Default.aspx", "/dranelia/Join.aspx", "/dranelia/Partner.aspx", "/dranelia/contact.aspx" })
            {
                string html = new Browser().Get(u);
                Assert.Contains("<div id=\"footer\">", html);
                // "{$" would be a template tag that was never replaced.
                Assert.DoesNotContain("{$", html);
            }
        }

        [Fact]
        public void SettlementShowsThePublicRates()
        {
            string html = new Browser().Get("/Settlement.aspx");
            foreach (string c in new[] { "100", "114", "300" })
            {
                // Each rate comes from the public price row (Pri_Type 0), and the page must show
                // it times 100 with a percent sign.
                double rate = Convert.ToDouble(Db.Scalar("SELECT Pay_" + c + " FROM Pay_Price WHERE Pri_Type=0"));
                Assert.Contains("id=\"price_" + c + "\"", html);
                Assert.Contains("document.getElementById(\"price_" + c + "\").innerHTML='" + rate * 100 + "%';", html);
            }
        }

        [Fact]
        public void OrderSearchFindsTheOrderAndNothingForAWrongNumberOrType()
        {
            string no = Db.Unique("T");
            Db.Scalar("INSERT INTO User_Pay_Order (OutOrderId, PayType, Amount, UserName, Status, CompleteTime) VALUES (@p0, 103, 30, 'player1', 2, NOW())", no);
            var b = new Browser();
            Assert.Contains("name=\"ddlpaytype\"", b.Get("/OrderSearch.aspx"));
            string found = b.Post("/OrderSearch.aspx", new Dictionary<string, string> { { "name", no }, { "ddlpaytype", "103" } });
            // Type 103 is shown as "神州行", the amount as 30.00 元 after any prefix, and status 2 as
            // "支付成功".
            Assert.Matches("<td>" + no + "</td><td>神州行</td><td>[^<]*30.00 元</td><td>player1</td><td>支付成功</td>", found);
            // #F7F7DE is the result-row colour, so it must be absent when the number or the type
            // (100 instead of 103) does not match.
            Assert.DoesNotContain("#F7F7DE", b.Post("/OrderSearch.aspx", new Dictionary<string, string> { { "name", no + "9" }, { "ddlpaytype", "103" } }));
            Assert.DoesNotContain("#F7F7DE", b.Post("/OrderSearch.aspx", new Dictionary<string, string> { { "name", no }, { "ddlpaytype", "100" } }));
            // Markup in the order number and user name must come back HTML-encoded.
            Db.Scalar("INSERT INTO User_Pay_Order (OutOrderId, PayType, Amount, UserName, Status, CompleteTime) VALUES (@p0, 103, 30, 'a<b>c', 2, NOW())", no + "<i>");
            Assert.Contains("<td>" + no + "&lt;i&gt;</td><td>神州行</td>", b.Post("/OrderSearch.aspx", new Dictionary<string, string> { { "name", no + "<i>" }, { "ddlpaytype", "103" } }));
            Assert.Contains("<td>a&lt;b&gt;c</td>", b.Html);
        }

        [Fact]
        public void SiteMapsAndStaticPagesRender()
        {
            var b = new Browser();
            string name = Db.Scalar("SELECT Name FROM WebInfo WHERE Domain='127.0.0.1'").ToString();
            foreach (var u in new[] { "/sitemap.aspx", "/rssmap.aspx" })
                Assert.Contains("alt=\"" + name + "\" /> " + name, b.Get(u));
            foreach (var u in new[] { "/Join.aspx", "/Contact.aspx", "/Rule.aspx", "/StateSM.aspx" })
                Assert.Contains("<a href=\"/dranelia/Default.aspx\">关于我们</a>", b.Get(u));
            Assert.Contains("id=\"form2\"", b.Get("/Rule.aspx"));
            Assert.Contains("正在加载", b.Get("/Loading.aspx"));
        }

        [Fact]
        public void AnnouncementBoxesShowTheirOwnTypesAndLeaveTheHomeListAlone()
        {
            News(Db.Unique("首页"), 3); News(Db.Unique("公告"), 4); News(Db.Unique("结算"), 5);
            // The news lists are cached, so the cache is cleared for the new items to appear.
            Browser.ClearCache();
            string name = Db.Unique("u");
            var req = new HttpRequestMessage(HttpMethod.Get, Browser.Root + "/help.aspx");
            req.Headers.Add("Cookie", "username=" + name);
            // A bare HttpClient with cookies off sends the Cookie header exactly as written, and
            // the help page must echo the username into its form.
            string help = new HttpClient(new HttpClientHandler { UseCookies = false }).SendAsync(req).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("name=\"username\" value=\"" + name + "\"", help);
            // The lazy match stops at the first </div>, which limits the check to the announcement
            // box. It must hold only type 4, and the settlement box below only type 5.
            OnlyType(Regex.Match(help, "<div class=\"box gg\">.*?</div>", RegexOptions.Singleline).Value, 4);
            OnlyType(Regex.Match(help, "<div class=\"box jsgg\">.*?</div>", RegexOptions.Singleline).Value, 5);
            // The home page list must still carry only type-3 news.
            OnlyType(new Browser().Get("/Default.aspx"), 3);
        }
    }
}

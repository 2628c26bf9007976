/*
 * Seeds two top news items of type 3. After Browser.ClearCache, the home page must show them with
 * their ReadNews links, along with the site title, contact lines and footer, leave no unfilled {$
 * placeholder, and serve the logo. A second WebInfo row for a new domain must then get its own
 * footer and Ajax output.
 */
using Xunit;

namespace WebPay.Tests
{
    public class HomePageTests
    {
        [Fact]
        public void HomePageShowsSiteNewsContactsAndFooter()
        {
            string t1 = Db.Unique("首页新闻甲"), t2 = Db.Unique("首页新闻乙");
            Db.Scalar("INSERT INTO News (NewsTitle, NewsType, NewsContent, IsTop) VALUES (@p0, 3, 'a', 9), (@p1, 3, 'b', 9)", t1, t2);
            var id = Db.Scalar("SELECT NewsID FROM News WHERE NewsTitle=@p0", t1);

            Browser.ClearCache();

            string html = new Browser().Get("/Default.aspx");

            Assert.Contains("游戏充值平台", html);
            Assert.Contains("<a href=\"/ReadNews.aspx?newsid=" + id + "\">" + t1 + "</a>", html);
            Assert.Contains(t2, html);
            Assert.Contains("技术支持 10001", html);
            Assert.Contains("商务合作 20001", html);
            Assert.Contains("Copyright 游戏充值平台", html);
            Assert.DoesNotContain("{$", html);
            Assert.True(new Browser().Serves("/logo/logo.gif"));

            string domain = Db.Unique("noqq") + ".test";
            // GREATEST keeps the new ID at 1000000 or above and higher than every existing one.
            Db.Scalar("INSERT INTO WebInfo (ID, Domain, Name, Footer) SELECT GREATEST(MAX(ID) + 1, 1000000), @p0, N'无客服站', 'Copyright x' FROM WebInfo", domain);
            Assert.Contains("Copyright x", new Browser(domain).Get("/Default.aspx"));
            Assert.Contains("divout()", new Browser(domain).Get("/Ajax.aspx?domain=2"));
        }
    }
}

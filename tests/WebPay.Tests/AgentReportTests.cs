/*
 * Exercises the pages an agent uses for money and figures: payout requests and history, the order
 * list, promotion material, daily ad data and the chart pages. Each test gets a logged-in agent
 * with a set balance from Browser.Agent and seeds its own servers, orders, payouts or ad rows
 * straight into the database. It then checks the page figures against sums worked out from those
 * rows. Every order made by Order is completed (Status 2) at rate 0.8, so the agent's income on
 * any order is 0.8 of its amount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Issue 5: an agent's payouts, orders, promotion and reports.</summary>
    public class AgentReportTests
    {
        /// <summary>
        /// The yyyy-MM-dd text that the pages' date fields are filled with.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        static int Division(int agent, string name, int group = 0)
        {
            // Inserts a server for the agent, in group 0 unless one is given, and reads its new ID
            // back with LAST_INSERT_ID in the same command.
            return Convert.ToInt32(Db.Scalar("INSERT INTO Mirdivision (GM_ID, G_ID, MD_Name) VALUES (@p0, @p1, @p2); SELECT LAST_INSERT_ID()", agent, group, name));
        }

        static void Order(int agent, int md, int payType, decimal amount, DateTime time, string player = "player")
        {
            // time becomes CompleteTime, the time the date filters select on, as the yesterday
            // rows below show.
            Db.Scalar("INSERT INTO User_Pay_Order (UserId, MD_ID, UserName, PayType, Amount, Pay_Price, Ag_money, Status, CompleteTime) VALUES (@p0, @p1, @p2, @p3, @p4, 0.8, 1, 2, @p5)",
                agent, md, player, payType, amount, time);
        }

        static Dictionary<string, string> Form(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // Arguments alternate key and value. An odd count throws at kv[i + 1], and a repeated
            // key keeps its last value.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        [Fact]
        public void PayoutRequestLowersTheBalanceAndShowsInTheHistory()
        {
            int id;
            // A new agent with balance 500, its ID returned through id.
            var b = Browser.Agent(out id, 500);
            b.Get("/User/GetMoney.aspx");
            Assert.Contains("申请成功", b.PostBack(Form("GetMoneyBox", "150", "GetmoneyButton", "申请提现")));
            // The 150 leaves the balance at once: 500 − 150 = 350, and the page reports the 150 as
            // still in process.
            Assert.Equal(350m, Convert.ToDecimal(Db.Scalar("SELECT Money FROM ADUser WHERE ID=@p0", id)));
            Assert.Contains("￥350.00，其中有￥150.00正在提现处理中", b.Get("/User/GetMoney.aspx"));
            string history = b.Get("/User/user_pay.aspx");
            Assert.Contains("<td>150.00</td>", history);
            Assert.Contains("<td>等待审核</td>", history);

            // A second agent with balance 500 is logged in from four separate Browsers with the
            // password pw123456, each one holding the payout page.
            Browser.Agent(out id, 500);
            string user = Db.Scalar("SELECT UserName FROM ADUser WHERE ID=@p0", id).ToString();
            var tabs = new List<Browser>();
            for (int i = 0; i < 4; i++)
            {
                var tab = new Browser();
                tab.Post("/User/login.aspx", Form("username", user, "password", "pw123456"));
                tab.Get("/User/GetMoney.aspx");
                tabs.Add(tab);
            }
            // Four requests of 300 run at once against 500, but only one may pass. That leaves 500
            // − 300 = 200 and a single pending 300.
            System.Threading.Tasks.Parallel.ForEach(tabs, tab => tab.PostBack(Form("GetMoneyBox", "300", "GetmoneyButton", "申请提现")));
            Assert.Equal(200m, Convert.ToDecimal(Db.Scalar("SELECT Money FROM ADUser WHERE ID=@p0", id)));
            Assert.Equal(300m, Convert.ToDecimal(Db.Scalar("SELECT SUM(Money) FROM PayList WHERE Uid=@p0 AND Status=0", id)));
        }

        [Fact]
        public void PayoutIsRefusedTwiceADayUnderTheMinimumAndOverTheBalance()
        {
            int id;
            var b = Browser.Agent(out id, 300);
            b.Get("/User/GetMoney.aspx");
            // 301 against a balance of 300 is refused. 100 then succeeds, after which the page
            // itself refuses a second payout on the same day.
            Assert.Contains("错误：提现金额超过了帐户余额！", b.PostBack(Form("GetMoneyBox", "301", "GetmoneyButton", "申请提现")));
            Assert.Contains("申请成功", b.PostBack(Form("GetMoneyBox", "100", "GetmoneyButton", "申请提现")));
            Assert.Contains("对不起每天只能提现一次", b.Get("/User/GetMoney.aspx"));

            var poor = Browser.Agent(out id, 99);
            // A balance of 99 is below the minimum, so the page refuses before any form is sent
            // and no PayList row is made.
            Assert.Contains("您的帐户余额未达到提现最低标准", poor.Get("/User/GetMoney.aspx"));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM PayList WHERE Uid=@p0", id)));
        }

        [Fact]
        public void YesterdaysPendingPayoutIsNotCountedTwiceAndTheMinimumItselfCanBeDrawn()
        {
            int id;
            var b = Browser.Agent(out id, 100);
            // Yesterday's pending 100 is already out of the balance, so the page must not subtract
            // it again; that would leave 0 and fail the minimum. Drawing exactly 100 passes and
            // leaves 0, so the minimum itself can be drawn.
            Db.Scalar("INSERT INTO PayList (Uid, Money, Status, AddTime) VALUES (@p0, 100, 0, @p1)", id, DateTime.Now.AddDays(-1));
            Assert.DoesNotContain("未达到提现最低标准", b.Get("/User/GetMoney.aspx"));
            Assert.Contains("申请成功", b.PostBack(Form("GetMoneyBox", "100", "GetmoneyButton", "申请提现")));
            Assert.Equal(0m, Convert.ToDecimal(Db.Scalar("SELECT Money FROM ADUser WHERE ID=@p0", id)));
        }

        [Fact]
        public void PayoutHistoryShows20APageWithNetAmountsStatusNamesAndTotal()
        {
            int id;
            var b = Browser.Agent(out id, 0);
            // 21 payouts of 101 to 121, each with tax 1 and charges 2, all with Status 3, which
            // the page names as settled.
            for (int i = 1; i <= 21; i++)
                Db.Scalar("INSERT INTO PayList (Uid, Money, Tax, Charges, Status, AddTime) VALUES (@p0, @p1, 1, 2, 3, NOW())", id, 100 + i);
            string page1 = b.Get("/User/user_pay.aspx");
            Assert.Equal(20, Regex.Matches(page1, "<td>结算成功</td>").Count);
            // Net is money − tax − charges, e.g. 121 − 1 − 2 = 118.
            Assert.Contains("<td>121.00</td><td>1.00</td><td>2.00</td><td>118.00</td>", page1);
            // The total sums net amounts: (101 + … + 121) − 21 × 3 = 2331 − 63 = 2268.
            Assert.Contains("提现总额：2268.00", page1);
            // The PBox1 event with argument 1 shows the second page, whose only row is the 101
            // payout.
            string page2 = b.PostBack(Form("__EVENTTARGET", "PBox1", "__EVENTARGUMENT", "1"));
            Assert.Equal(1, Regex.Matches(page2, "<td>结算成功</td>").Count);
            Assert.Contains("<td>101.00</td>", page2);
        }

        [Fact]
        public void OrderListFiltersByServerAndPayTypeWithMatchingTotals()
        {
            int id;
            var b = Browser.Agent(out id, 0);
            int md1 = Division(id, Db.Unique("区一")), md2 = Division(id, Db.Unique("区二"));
            DateTime noon = DateTime.Today.AddHours(12);
            // Today md1 gets 100 and 50 by type 101 and 30 by type 100, and md2 gets 70 by type
            // 101. The 1000 is yesterday's.
            Order(id, md1, 101, 100, noon);
            Order(id, md1, 101, 50, noon);
            Order(id, md1, 100, 30, noon);
            Order(id, md2, 101, 70, noon);
            Order(id, md1, 101, 1000, noon.AddDays(-1));
            // Unfiltered, today's income is (100 + 50 + 30 + 70) × 0.8 = 200.
            Assert.Contains("代理收入：<span id=\"total\">200.00元</span>", b.Get("/User/FillMoneyList.aspx"));
            // md1 with type 101 leaves 100 and 50: paid 150, income 150 × 0.8 = 120, and the 100
            // row earns 80. Type 101 is listed as 支付宝.
            string html = b.PostBack(Form("ddlMdlist", md1.ToString(), "ddlpayType", "101", "StimeBox", Today, "EtimeBox", Today, "Button1", "查询"));
            Assert.Equal(2, Regex.Matches(html, "<td>支付宝</td>").Count);
            Assert.DoesNotContain("<td>网银</td>", html);
            Assert.Contains("<td>100.00</td><td>0.8</td><td>80.00</td>", html);
            Assert.Contains("实付总额：<span id=\"total2\">150.00元</span>　代理收入：<span id=\"total\">120.00元</span>", html);
            // A start date that doesn't parse is refused with a message.
            Assert.Contains("请输入正确的日期", b.PostBack(Form("StimeBox", "x", "EtimeBox", Today, "Button1", "查询")));
        }

        [Fact]
        public void PromotionListsBannersAndBuildsThePackageAndTheBannerLinksToTheAgent()
        {
            int id;
            var b = Browser.Agent(out id, 0);
            string title = Db.Unique("横幅");
            // AdsPic joins the ad through PicId; its 468 × 60 size is shown as 468X60.
            int ad = Convert.ToInt32(Db.Scalar("INSERT INTO Ads (Title, AdsStatus) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", title));
            Db.Scalar("INSERT INTO AdsPic (PicId, AdsPicPath, SizeX, SizeY) VALUES (@p0, '/images/ad.gif', 468, 60)", ad);
            string page = b.Get("/User/Promotion.aspx");
            Assert.Contains("/?gmid=" + id, page);
            Assert.Contains("<td>" + title + "</td><td>468X60</td>", page);
            // The banner code's PCID holds the ad ID, the agent ID and 0, joined by |.
            Assert.Contains("User/Show.aspx?PCID=" + ad + "|" + id + "|0", page);

            // The package button redirects to a per-agent file under /UserPakage. The file is
            // opened as a zip, and its pay.html must carry this agent's gmid.
            b.PostBack(Form("Button1", "下载推广包"));
            Assert.EndsWith("/UserPakage/Pakage" + id + ".rar", b.Url);
            byte[] zip = new HttpClient().GetByteArrayAsync(b.Url).Result;
            using (var archive = new ZipArchive(new MemoryStream(zip)))
            using (var reader = new StreamReader(archive.GetEntry("pay.html").Open()))
                Assert.Contains("?gmid=" + id + "\"", reader.ReadToEnd());

            // Show.aspx works without log-in and links to the site with gmid set to the middle
            // PCID part. A gmid holding < and > comes back HTML-encoded.
            string banner = new Browser().Get("/User/Show.aspx?PCID=" + ad + "|" + id + "|0");
            Assert.Contains("<a href='http://127.0.0.1:8080/?gmid=" + id + "' target='_blank'><img height='60' width='468' src='/images/ad.gif'", banner);
            Assert.Contains("/?gmid=a&lt;b&gt;c' target", new Browser().Get("/User/Show.aspx?PCID=" + ad + "|" + Uri.EscapeDataString("a<b>c") + "|0"));
        }

        [Fact]
        public void DailyAdFiguresCoverTheChosenDays()
        {
            int id;
            var b = Browser.Agent(out id, 0);
            string title = Db.Unique("日广告");
            int ad = Convert.ToInt32(Db.Scalar("INSERT INTO Ads (Title, AdsStatus) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", title));
            // The ad has 345 shows, 67 clicks and 8.90 earned two days back, and a 999 row twenty
            // days back that lies outside the chosen day.
            Db.Scalar("INSERT INTO AdsDayData (Uid, AdsID, [Date], ShowNumber, ClickNumber, Earning) VALUES (@p0, @p1, @p2, 345, 67, 8.90), (@p0, @p1, @p3, 999, 99, 9.99)",
                id, ad, DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-20));
            // Ten more rows on the same day, with AdsID 0 and 1001 to 1010 shows, join the grid
            // that is sorted and paged below.
            for (int i = 1; i <= 10; i++)
                Db.Scalar("INSERT INTO AdsDayData (Uid, AdsID, [Date], ShowNumber) VALUES (@p0, 0, @p1, @p2)", id, DateTime.Today.AddDays(-2), 1000 + i);
            b.Get("/User/UserDayData.aspx");
            string day = DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd");
            // Searching only that day doesn't show the title. Sorting GridView2 by ShowNumber and
            // going to the next page brings up the ad's 345/67/8.90 row, and never the 999 one.
            Assert.DoesNotContain(title, b.PostBack(Form("StimeBox", day, "EtimeBox", day, "Button1", "查询")));
            Assert.Contains(title, b.PostBack(Form("__EVENTTARGET", "GridView2", "__EVENTARGUMENT", "Sort$ShowNumber")));
            string html = b.PostBack(Form("__EVENTTARGET", "GridView2", "__EVENTARGUMENT", "Page$Next"));
            Assert.Matches(title + "</td><td>[^<]*</td><td[^>]*>345</td><td[^>]*>67</td><td[^>]*>8.90</td>", html);
            Assert.DoesNotContain(">999<", html);
            // A bad start date is refused both from the search button and from a grid sort event.
            Assert.Contains("请输入正确的日期", b.PostBack(Form("StimeBox", "x", "EtimeBox", day, "Button1", "查询")));
            Assert.Contains("请输入正确的日期", b.PostBack(Form("StimeBox", "x", "EtimeBox", day, "__EVENTTARGET", "GridView2", "__EVENTARGUMENT", "Sort$ShowNumber")));
            foreach (var file in new[] { "/Module/bootstrap/css/bootstrap.min.css", "/Module/bootstrap/js/bootstrap.min.js", "/Module/jQuery/jquery.min.js" })
                Assert.True(b.Serves(file), file);
        }

        [Fact]
        public void ChartsSumTheChosenDaysOrders()
        {
            int id;
            var b = Browser.Agent(out id, 0);
            // A group owned by the agent; md1 is put in it and md2 stays in group 0.
            int group = Convert.ToInt32(Db.Scalar("INSERT INTO Mir_Group (G_Name, Uid) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", Db.Unique("组"), id));
            string md1Name = Db.Unique("甲区");
            int md1 = Division(id, md1Name, group), md2 = Division(id, Db.Unique("乙区"));
            DateTime late = DateTime.Today.AddHours(23);
            // Today at 23:00, alice pays 100 and bob 50 on md1 by type 101, and alice 30 on md2 by
            // type 100. Carol's 500 is yesterday's.
            Order(id, md1, 101, 100, late, "alice");
            Order(id, md1, 101, 50, late, "bob");
            Order(id, md2, 100, 30, late, "alice");
            Order(id, md2, 100, 500, late.AddDays(-1), "carol");

            // Type 101 has 2 orders today, and type 100's amount is 30.
            Assert.Contains("<tr><td>支付宝</td><td>2</td></tr>", b.Get("/User/PayConut2.aspx"));
            Assert.Contains("<set label='网银,30.00元' value='30.00' />", b.Get("/User/PayConut3.aspx"));
            string groups = b.Get("/User/GroupConut.aspx");
            // The group's income is md1's (100 + 50) × 0.8 = 120.
            Assert.Contains("收入：120.00元", groups);
            Assert.Contains("<td>120.00</td></tr>", groups);
            string top = b.Get("/User/UserPayTop.aspx");
            // Top payers are alice with 2 orders, 100 + 30 = 130, then bob with 1 order, 50.
            // Newlines are removed so that .* can span rows.
            Assert.Matches("<td>1</td><td>alice</td><td>2</td><td>130.00</td>.*<td>2</td><td>bob</td><td>1</td><td>50.00</td>", top.Replace("\n", ""));
            Assert.Contains("请输入正确的日期", b.PostBack(Form("StimeBox", "", "EtimeBox", Today, "Button1", "查询")));
            string servers = b.Get("/User/Mir_DayCount.aspx");
            // md1 shows paid 150 and income 120. lbmoney is all paid today, 100 + 50 + 30 = 180.
            Assert.Contains("<td>" + md1Name + "</td><td>150.00</td><td>120.00</td>", servers);
            Assert.Contains("<span id=\"lbmoney\">180.00</span>", servers);
            Assert.Contains("请输入正确的日期", b.PostBack(Form("StimeBox", "x", "EtimeBox", Today, "Button1", "查询")));
            Assert.True(b.Serves("/User/images/bar1.gif"));

            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            b.Get("/User/PayConut2.aspx");
            // PayConut2 names its end field txtEndtime. Choosing yesterday leaves only carol's
            // type-100 order.
            string past = b.PostBack(Form("StimeBox", yesterday, "txtEndtime", yesterday, "Button1", "查询"));
            Assert.Contains("<tr><td>网银</td><td>1</td></tr>", past);
            Assert.DoesNotContain("支付宝", past);
        }

        [Fact]
        public void PieChartPageShowsItsFixedDaysIncomePerServer()
        {
            string name = Db.Unique("饼区");
            // ChartPies.aspx opens without log-in on the agent and day the order is placed under,
            // showing 40 × 0.8 = 32.00 for the new server.
            int md = Division(1044, name);
            Order(1044, md, 101, 40, new DateTime(2010, 7, 31, 10, 0, 0));
            var b = new Browser();
            Assert.Contains("{\"value\":32.00,\"label\":\"" + name + "收入：32.00元\"}", b.Get("/User/ChartPies.aspx"));
            string other = Db.Unique("昨日区");
            Order(1044, Division(1044, other), 101, 10, DateTime.Today.AddDays(-1));
            // Choosing yesterday shows the other server's 10 × 0.8 = 8.00 and drops the first
            // server.
            string chosen = b.PostBack(Form("StimeBox", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "Button1", "查询"));
            Assert.Contains(other + "收入：8.00元", chosen);
            Assert.DoesNotContain(name, chosen);
        }
    }
}

/*
 * Covers the promoter pages under /Pman/: the order list with totals and deduct links, deducting
 * and restoring an order, the commission statement, daily and per-server figures, group and hourly
 * charts, and the C page. The helpers insert promoter and merchant accounts, tie each merchant to
 * its promoter through PromotionUser, add servers and orders, and log a promoter in with password
 * pw1. Every order uses Pay_Price 0.8, so the merchant shares expected below are 80% of the
 * amount. Most tests also seed another promoter's merchant, whose orders must not appear or
 * change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Promoters (/Pman/): order lists, deductions, commissions and charts (issue 9).</summary>
    public class PromoterReportTests
    {
        /// <summary>A new account (group 2 = promoter, 0 = merchant); its ID.</summary>
        static int Account(string name, int group, decimal money = 0)
        {
            // The INSERT and SELECT LAST_INSERT_ID() run as one batch, so the scalar returned is
            // the new row's ID. Only the MD5 of pw1 is stored, matching the plain pw1 that LogIn
            // posts.
            return Convert.ToInt32(Db.Scalar("INSERT INTO ADUser (UserName, Password, Status, U_Group, Money) VALUES (@p0, @p1, 1, @p2, @p3); SELECT LAST_INSERT_ID()",
                name, Db.Md5("pw1"), group, money));
        }

        static int Merchant(int promoter, decimal money = 0)
        {
            // Appending the promoter ID keeps the names distinct. The PromotionUser row with
            // P_Status 1 places the merchant under the promoter.
            int id = Account(Db.Unique("mc") + promoter, 0, money);
            Db.Scalar("INSERT INTO PromotionUser (PID, RegId, P_Status) VALUES (@p0, @p1, 1)", promoter, id);
            return id;
        }

        static int Division(int merchant, int group = 0)
        {
            // MD_Pay gives pay type 101 a bonus of 10, so a payment of 10 reaches the gateway as
            // 11.0.
            return Convert.ToInt32(Db.Scalar("INSERT INTO Mirdivision (GM_ID, G_ID, MD_Name, MD_IP, MD_Port, MD_PassWord, MD_Type, MD_Pay, MD_Envir) VALUES (@p0, @p1, @p2, '127.0.0.1', '9901', 'gatewaypass', 'cq', '101,0,10,', 'D:\\Mir'); SELECT LAST_INSERT_ID()",
                merchant, group, Db.Unique("区")));
        }

        /// <summary>
        /// Counter shared by every Order call, incremented with Interlocked.
        /// </summary>
        static long seq;

        /// <summary>An order of the merchant's (Pay_Price 0.8); its OkxrOrderId.</summary>
        static string Order(int merchant, int md, decimal amount, decimal commission, DateTime time, int status = 2)
        {
            // The millisecond timestamp plus the counter keeps IDs distinct, even for orders made
            // within the same millisecond.
            string id = DateTime.Now.ToString("MMddHHmmssfff") + Interlocked.Increment(ref seq);
            // Pay_Price 0.8 gives the merchant 80% of Amount. The commission goes to Pro_money and
            // the time to CompleteTime.
            Db.Scalar("INSERT INTO User_Pay_Order (OkxrOrderId, UserId, MD_ID, UserName, PayType, Amount, Pay_Price, Ag_money, Pro_money, Status, CompleteTime) VALUES (@p0, @p1, @p2, 'player', 101, @p3, 0.8, 0.9, @p4, @p5, @p6)",
                id, merchant, md, amount, commission, status, time);
            return id;
        }

        static Browser LogIn(int promoter)
        {
            var b = new Browser();
            string name = Db.Scalar("SELECT UserName FROM ADUser WHERE ID=@p0", promoter).ToString();
            b.Get("/Pman/Login.aspx");
            b.Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", b.Code() }, { "UserNameBox", name }, { "pas", "pw1" } });
            return b;
        }

        /// <summary>
        /// Reads an account's balance; the deduct and C page tests compare it before and after an
        /// action.
        /// </summary>
        static decimal Money(int id) { return Convert.ToDecimal(Db.Scalar("SELECT Money FROM ADUser WHERE ID=@p0", id)); }

        [Fact]
        public void OrderListShowsHisMerchantsOrdersWithTotalsAndTheDeductEntries()
        {
            int p = Account(Db.Unique("pm"), 2), m1 = Merchant(p), m2 = Merchant(p), om = Merchant(Account(Db.Unique("pmo"), 2));
            DateTime now = DateTime.Today.AddHours(12);
            // late is m1's order at noon and early is m2's at noon. risky is m2's order at 12:10
            // with no server (MD_ID 0).
            string late = Order(m1, Division(m1), 100, 5, now), early = Order(m2, Division(m2), 50, 2.5m, now), risky = Order(m2, 0, 10, 0.5m, now.AddMinutes(10));
            // An order from another promoter's merchant, which must stay off this list.
            string theirs = Order(om, 0, 70, 3, now);
            // m1's end time is 10:00, before late; m2's is 12:05, after early and before risky.
            // With these, late gets the deduct link, early shows 不能 and risky shows 危险.
            Db.Scalar("INSERT INTO UserTime (userid, endtime) VALUES (@p0, @p1), (@p2, @p3)", m1, now.AddHours(-2), m2, now.AddMinutes(5));
            var b = LogIn(p);
            string html = b.Get("/Pman/CPSCount.aspx?status=2");
            // 100 + 50 + 10 = 160 paid and 5 + 2.5 + 0.5 = 8 commission; theirs is excluded.
            Assert.Contains("充值总额：160.00元　推广提成：8.00元", html);
            // 160 × 0.8 = 128 is due to the merchants.
            Assert.Contains("商户应收：128.00元", html);
            Assert.Contains("okxrorderid=" + late + "\">扣</a>", html);
            Assert.Contains("okxrorderid=" + risky + "\">危险</a>", html);
            Assert.Matches(early + "</td>.*<td>不能</td>", html);
            Assert.DoesNotContain(theirs, html);

            // Fifteen more orders push the list past one page. After moving to page 2, filtering
            // by m2 must still bring back early.
            for (int i = 0; i < 15; i++) Order(m1, 0, 1, 0, now);
            b.Get("/Pman/CPSCount.aspx?status=2");
            b.PostBack(new Dictionary<string, string> { { "__EVENTTARGET", "PBox1" }, { "__EVENTARGUMENT", "1" } });
            Assert.Contains(early, b.PostBack(new Dictionary<string, string> { { "txtgmid", m2.ToString() }, { "Button1", "查询" } }));
        }

        [Fact]
        public void DeductMovesTheOrderToTheDeductedListAndUndoBringsItBack()
        {
            // The promoter starts with 10 and the merchant with 200.
            int p = Account(Db.Unique("pm"), 2, 10), m = Merchant(p, 200);
            string order = Order(m, 0, 100, 5, DateTime.Now);
            var b = LogIn(p);
            // Neither another promoter's request nor the GetFromElsewhere one may deduct, so the
            // order stays in status 2.
            LogIn(Account(Db.Unique("pmo"), 2)).Get("/Pman/Kou_List.aspx?action=prokou&okxrorderid=" + order);
            b.GetFromElsewhere("/Pman/Kou_List.aspx?action=prokou&okxrorderid=" + order);
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT Status FROM User_Pay_Order WHERE OkxrOrderId=@p0", order)));
            // The list is opened first because the deduct returns the browser to the list it came
            // from, as the URL check shows.
            b.Get("/Pman/CPSCount.aspx?status=2");
            b.Get("/Pman/Kou_List.aspx?action=prokou&okxrorderid=" + order);
            Assert.EndsWith("/Pman/CPSCount.aspx?status=2", b.Url);
            Assert.DoesNotContain(order, b.Html);
            // Deducting sets status 3 and moves the merchant's 100 × 0.8 = 80 to the promoter: 200
            // becomes 120 and 10 becomes 90.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("SELECT Status FROM User_Pay_Order WHERE OkxrOrderId=@p0", order)));
            Assert.Equal(120m, Money(m));
            Assert.Equal(90m, Money(p));
            // On the status-3 list, the deducted order shows a 还 link that undoes the deduction.
            Assert.Contains("action=prohuan&okxrorderid=" + order + "\">还</a>", b.Get("/Pman/CPSCount.aspx?status=3"));
            b.Get("/Pman/Kou_List.aspx?action=prohuan&okxrorderid=" + order);
            Assert.EndsWith("/Pman/CPSCount.aspx?status=3", b.Url);
            Assert.DoesNotContain(order, b.Html);
            // Undoing returns the order to status 2 and both balances to 200 and 10.
            Assert.Contains("okxrorderid=" + order + "\">扣</a>", b.Get("/Pman/CPSCount.aspx?status=2"));
            Assert.Equal(200m, Money(m));
            Assert.Equal(10m, Money(p));
        }

        [Fact]
        public void CommissionStatementAddsTheDeductedOrdersToHisCommission()
        {
            int p = Account(Db.Unique("pm"), 2), m = Merchant(p);
            // The statement counts today's status-2 order of 100 with commission 5 and takes 42.5
            // from the status-3 order. It leaves out the other promoter's order and the order from
            // three days back.
            Order(m, 0, 100, 5, DateTime.Now);
            Order(m, 0, 50, 42.5m, DateTime.Now, 3);
            Order(Merchant(Account(Db.Unique("pmo"), 2)), 0, 70, 9, DateTime.Now);
            Order(m, 0, 100, 7, DateTime.Now.AddDays(-3));
            // Expected row: 1 order, 100.00 paid, 5.00 commission, 42.5 from the status-3 order,
            // 47.5 = 5 + 42.5, and 40 = 50 × 0.8.
            Assert.Contains("<td>1</td><td>100.00</td><td>5.00</td><td>42.5</td><td>47.5</td><td>40</td>", LogIn(p).Get("/Pman/liststaffpf.aspx"));
        }

        [Fact]
        public void DayFiguresListOnlyHisMerchantsWithTotals()
        {
            int p = Account(Db.Unique("pm"), 2), m1 = Merchant(p), m2 = Merchant(p), om = Merchant(Account(Db.Unique("pmo"), 2));
            // Two servers for m1 let the per-server page split its total.
            int md1 = Division(m1), md2 = Division(m1);
            Order(m1, md1, 100, 5, DateTime.Now);
            Order(m1, md2, 25, 1, DateTime.Now);
            Order(m2, Division(m2), 50, 2.5m, DateTime.Now);
            Order(om, Division(om), 70, 3, DateTime.Now);
            var b = LogIn(p);
            string day = b.Get("/Pman/DayCount.aspx");
            Assert.Contains("<td>" + m1 + "</td><td>", day);
            // m1: 100 + 25 = 125 paid, 100 for the merchant, and 5 + 1 = 6 commission.
            Assert.Contains("</td><td>125.00</td><td>100.00</td><td>6.00</td>", day);
            // m2: 50 paid, 40 for the merchant, and 2.50 commission.
            Assert.Contains("</td><td>50.00</td><td>40.00</td><td>2.50</td>", day);
            Assert.DoesNotContain("<td>" + om + "</td>", day);
            string gm = b.Get("/Pman/GMDayCount.aspx");
            Assert.Contains("<td>" + m2 + "</td>", gm);
            Assert.DoesNotContain("<td>" + om + "</td>", gm);
            // The total covers only his merchants: 125 + 50 = 175.
            Assert.Contains("<td>合计</td><td></td><td><span id=\"lbmoney\">175.00</span>", gm);
            b.Get("/Pman/Mir_DayCount.aspx");
            string servers = b.PostBack(new Dictionary<string, string> { { "gmid", m1.ToString() }, { "Button1", "查询" } });
            Assert.Contains("<span id=\"lbmoney\">125.00</span>", servers);
            // md1's 100 is 80% of m1's 125.
            Assert.Contains("&nbsp;&nbsp;80.00%", servers);
            Assert.True(b.Serves("/Pman/images/bar1.gif"));
            // Asking about another promoter's merchant gives the merchant-info error.
            Assert.Contains("商户信息不正确", b.PostBack(new Dictionary<string, string> { { "gmid", om.ToString() }, { "Button1", "查询" } }));
        }

        [Fact]
        public void GroupPieAndHourlyChartSumHisCommission()
        {
            int p = Account(Db.Unique("pm"), 2), m = Merchant(p), om = Merchant(Account(Db.Unique("pmo"), 2));
            string group = Db.Unique("组");
            // The group belongs to m, and both m's server and om's server are placed in it.
            int g = Convert.ToInt32(Db.Scalar("INSERT INTO Mir_Group (G_Name, Uid) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", group, m));
            int md = Division(m, g);
            DateTime day = DateTime.Today.AddDays(-1);
            // Yesterday m earns commissions of 5 and 3 in hour 9 and 2 in hour 20. om's 9 in the
            // same group is not his commission.
            Order(m, md, 100, 5, day.AddHours(9).AddMinutes(10));
            Order(m, md, 60, 3, day.AddHours(9).AddMinutes(50));
            Order(m, md, 40, 2, day.AddHours(20));
            Order(om, Division(om, g), 70, 9, day.AddHours(9));
            var b = LogIn(p);
            b.Get("/Pman/GroupConut.aspx");
            string pie = b.PostBack(new Dictionary<string, string> { { "StimeBox", day.ToString("yyyy-MM-dd") }, { "txtEndDate", day.ToString("yyyy-MM-dd") }, { "Button1", "查询" } });
            // The group's commission is 5 + 3 + 2 = 10.00, with om's 9 left out.
            Assert.Contains("<td>" + group + "</td><td>10.00</td>", pie);
            Assert.Contains("Pie2D.swf", pie);
            b.Get("/Pman/LineCount.aspx");
            string line = b.PostBack(new Dictionary<string, string> { { "StimeBox", day.ToString("yyyy-MM-dd") }, { "Button1", "查询" } });
            // Hour 9 sums 5 + 3 = 8, which is also the day's highest.
            Assert.Contains("<td>9时</td><td>8.00</td>", line);
            Assert.Contains("<td>20时</td><td>2.00</td>", line);
            Assert.Contains("<td>合计</td><td>10.00</td>", line);
            Assert.Contains("最高：8.00 元", line);
        }

        [Fact]
        public void CPageCompletesItsOrderAndItsButtonSendsAPayMessage()
        {
            int p = Account(Db.Unique("pm"), 2, 1), m = Merchant(p, 0);
            string player = Db.Unique("pl");
            // The order ID is fixed, so any row left by an earlier run is removed first.
            Db.Scalar("DELETE FROM User_Pay_Order WHERE OkxrOrderId=1006110275822710");
            // The order is in status 0, with 10 paid, merchant share 0.8 and commission 0.5.
            Db.Scalar("INSERT INTO User_Pay_Order (OkxrOrderId, UserId, MD_ID, UserName, PayType, Amount, Pay_Price, Pro_money, Status) VALUES (1006110275822710, @p0, @p1, @p2, 101, 10, 0.8, 0.5, 0)",
                m, Division(m), player);
            var b = new Browser();
            b.Get("/Pman/C.aspx");
            // Loading the C page sets the order to status 2 and fills OutOrderId.
            Assert.Equal("2|1062010071100015523", Db.Scalar("SELECT CONCAT(Status,'|',OutOrderId) FROM User_Pay_Order WHERE OkxrOrderId=1006110275822710"));
            // The merchant gets 10 × 0.8 = 8, and the promoter goes from 1 to 1 + 0.5 = 1.5.
            Assert.Equal(8m, Money(m));
            Assert.Equal(1.5m, Money(p));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../var/log/gateway.log");
            // The player is paid through the gateway as 11.0, the 10 plus the server's bonus of
            // 10.
            Assert.Contains("Pay,D:\\Mir,gatewaypass," + player + ",11.0,2," + player + "  充值:10 => 0", File.ReadAllText(log));
            // Counts the matching lines before the button is pressed, because the log already
            // holds lines from earlier runs.
            int before = File.ReadAllText(log).Split('\n').Count(l => l.Contains(" Pay,D:\\Mirserver,sampleuser1,1,2 "));
            b.PostBack(new Dictionary<string, string> { { "Button1", "发送" } });
            // Polls up to 50 times at 100 ms, about five seconds, because the send may be logged
            // after the response arrives.
            for (int i = 0; i < 50 && File.ReadAllText(log).Split('\n').Count(l => l.Contains(" Pay,D:\\Mirserver,sampleuser1,1,2 ")) == before; i++) Thread.Sleep(100);
            Assert.Equal(before + 1, File.ReadAllText(log).Split('\n').Count(l => l.Contains(" Pay,D:\\Mirserver,sampleuser1,1,2 ")));
            // The button's send leaves the merchant's balance at 8.
            Assert.Equal(8m, Money(m));
        }
    }
}

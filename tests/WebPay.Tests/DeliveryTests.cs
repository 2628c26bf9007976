using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Agents' deliveries by hand: manual recharge, whole-server re-send, failed deliveries, the delivery log.
    /// Servers point at the gateway stand-in (127.0.0.1:9901, password gatewaypass); port 1 stands for a stopped gateway.</summary>
    public class DeliveryTests
    {
        /// <summary>
        /// The password stored on every seeded server. The expected gateway Pay lines contain it,
        /// while the first test requires the SysLogs detail to leave it out.
        /// </summary>
        const string Pwd = "gatewaypass";

        /// <summary>
        /// Reads the whole log through a path relative to the test binaries. A missing file gives
        /// an empty string, so the assertions that follow fail instead of throwing.
        /// </summary>
        static string GatewayLog()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../var/log/gateway.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>A cq server: 网银 (100) gives 10% bonus, 支付宝 (101) 5%.</summary>
        static int Cq(int uid, string port, out string name, string prefix = "补发区")
        {
            // The unique name lets the lookup below find exactly this row. MD_Pay holds one
            // '|'-separated entry per pay type: with type 100 at 10 and type 101 at 5, a payment
            // of 100 goes out as 110.0 and one of 50 as 52.5.
            name = Db.Unique(prefix);
            Db.Scalar("INSERT INTO Mirdivision (GM_ID, MD_Name, MD_IP, MD_Port, MD_PassWord, MD_Type, MD_Pay, MD_Envir) VALUES (@p0, @p1, '127.0.0.1', @p2, @p3, 'cq', '100,0,10,1|101,0,5,1', 'D:\\Mirserver')",
                uid, name, port, Pwd);
            return Convert.ToInt32(Db.Scalar("SELECT MD_Id FROM Mirdivision WHERE MD_Name=@p0", name));
        }

        /// <summary>
        /// Seeds one failed delivery of 100 through pay type 100 and returns its ID. The ID is
        /// found by UserName, so the player name has to be unique.
        /// </summary>
        static int SendErr(int uid, int sid, string player)
        {
            Db.Scalar("INSERT INTO SendErr (UserName, MD_ID, PayType, Money, GM_ID) VALUES (@p0, @p1, 100, 100, @p2)", player, sid, uid);
            return Convert.ToInt32(Db.Scalar("SELECT ID FROM SendErr WHERE UserName=@p0", player));
        }

        [Fact]
        public void AManualRechargeAddsTheChannelsBonusAndIsLogged()
        {
            var b = Browser.Agent(out int uid);
            int sid = Cq(uid, "9901", out string name);
            string player = Db.Unique("player");
            // The send form must offer the option valued 10,100, which is the value posted as
            // ddlpayType below.
            Assert.Contains("value=\"10,100\"", b.Get("/User/ResultVCurrency.aspx?action=send&sid=" + sid));
            b.PostBack(new Dictionary<string, string> { { "ddlpayType", "10,100" }, { "txtBiLi", "10" }, { "TxtUser", player }, { "TxtMoney", "100" }, { "BtnSend", "发送" } });
            Assert.Contains("发送成功", b.Html);
            // 100 plus the 10% bonus gives 110.0 in the Pay line. The note after it keeps the
            // entered 100, and 0 is the gateway's result.
            Assert.Contains(" Pay,D:\\Mirserver," + Pwd + "," + player + ",110.0,2," + player + "  手工充值:100 => 0", GatewayLog());
            // The delivery record stores the entered 100, not the 110 sent with the bonus.
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM SendMsg WHERE UserName=@p0 AND MD_ID=@p1 AND GM_ID=@p2 AND Money=100 AND PayType=100", player, sid, uid));
            // The success entry must name the player, and its detail must not contain the server
            // password.
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM SysLogs WHERE Title='发送元宝成功' AND Detail LIKE @p0 AND Detail NOT LIKE '%" + Pwd + "%'", "%" + player + "%"));
        }

        [Fact]
        public void AWholeServerReSendSendsEachPaidOrderInTheRangeOnce()
        {
            var b = Browser.Agent(out int uid);
            int sid = Cq(uid, "9901", out string name);
            string p = Db.Unique("p");
            // Four orders are seeded. a (100, type 100) and b (50, type 101) are paid today, old
            // was paid ten days back, and unpaid is still in status 1, so only a and b fall in
            // today's range.
            Db.Scalar("INSERT INTO User_Pay_Order (UserId, MD_ID, UserName, PayType, Amount, Status, CompleteTime) VALUES " +
                "(@p0, @p1, @p2, 100, 100, 2, NOW()), (@p0, @p1, @p3, 101, 50, 2, NOW()), (@p0, @p1, @p4, 100, 70, 2, NOW() - INTERVAL 10 DAY), (@p0, @p1, @p5, 100, 80, 1, NOW())",
                uid, sid, p + "a", p + "b", p + "old", p + "unpaid");
            b.Get("/User/MirSend_all.aspx?action=send&sid=" + sid);
            Assert.Contains(name, b.Html);
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            // The same start and end day make the range one day long.
            b.PostBack(new Dictionary<string, string> { { "StimeBox", day }, { "EtimeBox", day }, { "BtnallSend", "补发该区订单" } });
            Assert.Contains("发送完成", b.Html);
            // A start date that is not a date is rejected with the date error.
            Assert.Contains("请输入正确的日期", b.PostBack(new Dictionary<string, string> { { "StimeBox", "x" }, { "EtimeBox", day }, { "BtnallSend", "补发该区订单" } }));
            // A second agent loads the page for a server of his own, then points his browser at
            // the first agent's server and posts the same range. The single-match checks below
            // require that this post sends nothing more.
            var other = Browser.Agent(out int otherUid);
            other.Get("/User/MirSend_all.aspx?action=send&sid=" + Cq(otherUid, "9901", out string otherName));
            other.Url = Browser.Root + "/User/MirSend_all.aspx?action=send&sid=" + sid;
            other.PostBack(new Dictionary<string, string> { { "StimeBox", day }, { "EtimeBox", day }, { "BtnallSend", "补发该区订单" } });
            string log = GatewayLog();
            // a: 100 with 10% gives 110.0. Single proves it went out exactly once over both posts.
            Assert.Single(Regex.Matches(log, Regex.Escape(" Pay,D:\\Mirserver," + Pwd + "," + p + "a,110.0,2," + p + "a  整区补发:100.00 => 0")));
            // b: 50 with 5% gives 52.5.
            Assert.Single(Regex.Matches(log, Regex.Escape(" Pay,D:\\Mirserver," + Pwd + "," + p + "b,52.5,2," + p + "b  整区补发:50.00 => 0")));
            Assert.DoesNotContain(p + "old", log);
            Assert.DoesNotContain(p + "unpaid", log);
            // Exactly two delivery records are written, one per order sent.
            Assert.Equal(2L, Db.Scalar("SELECT COUNT(*) FROM SendMsg WHERE MD_ID=@p0", sid));
        }

        [Fact]
        public void AFailedDeliveryIsReSentAndGoesAnotherIsDeleted()
        {
            var b = Browser.Agent(out int uid);
            int sid = Cq(uid, "9901", out string name);
            string p = Db.Unique("err");
            // Two failed deliveries: one is re-sent, the other is deleted.
            int resend = SendErr(uid, sid, p + "a"), drop = SendErr(uid, sid, p + "b");
            Assert.Contains(name, b.Get("/User/SendErrList.aspx"));
            // A successful re-send drops the entry from the list page it returns.
            Assert.DoesNotContain(p + "a", b.Get("/User/SendErrList.aspx?action=send&id=" + resend));
            // The re-send writes 110, the 100 plus the 10% bonus, without the decimal place of the
            // manual send's 110.0.
            Assert.Contains(" Pay,D:\\Mirserver," + Pwd + "," + p + "a,110,2," + p + "a  失败重发:100.00 => 0", GatewayLog());
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM SendErr WHERE ID=@p0", resend));
            Assert.Contains(p + "b", b.Html);
            // A delete reached through GetFromElsewhere must leave the row in place; only the
            // plain request at the next step removes it.
            b.GetFromElsewhere("/User/SendErrList.aspx?action=del&id=" + drop);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM SendErr WHERE ID=@p0", drop));
            Assert.DoesNotContain(p + "b", b.Get("/User/SendErrList.aspx?action=del&id=" + drop));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM SendErr WHERE ID=@p0", drop));
        }

        [Fact]
        public void TheDeliveryLogListsSendsWithTheServersNameFortyAPage()
        {
            var b = Browser.Agent(out int uid);
            int sid = Cq(uid, "9901", out string name);
            int other = Cq(uid, "9901", out string otherName, "另区");
            // 41 records on the first server plus 1 on the second make 42 rows, more than one
            // 40-row page.
            for (int i = 0; i < 41; i++)
                Db.Scalar("INSERT INTO SendMsg (UserName, MD_ID, Money, Msg, PayType, GM_ID) VALUES ('acct', @p0, 10, 'Pay,x', 100, @p1)", sid, uid);
            Db.Scalar("INSERT INTO SendMsg (UserName, MD_ID, Money, Msg, PayType, GM_ID) VALUES ('acct', @p0, 10, 'Pay,y', 100, @p1)", other, uid);
            b.Get("/User/SendMsg_list.aspx");
            // 42 rows at 40 per page gives 2 pages.
            Assert.Contains("共42条 第1/2页", b.Html);
            // Page one holds 40 rows, each naming one of the two servers.
            Assert.Equal(40, Regex.Matches(b.Html, "<td>(" + name + "|" + otherName + ")</td>").Count);
            // Raising the pager event with argument 1 moves to page 2.
            b.PostBack(new Dictionary<string, string> { { "__EVENTTARGET", "PBox1" }, { "__EVENTARGUMENT", "1" } });
            Assert.Contains("第2/2页", b.Html);
            // Both rows left on page 2 must belong to the first server.
            Assert.Equal(2, Regex.Matches(b.Html, "<td>" + name + "</td>").Count);
            b.Get("/User/SendMsg_list.aspx");
            // Filtering on the second server's ID leaves its single record.
            b.PostBack(new Dictionary<string, string> { { "ChannelList", other.ToString() }, { "Button1", "查询" } });
            Assert.Contains("共1条", b.Html);
            Assert.Contains("<td>" + otherName + "</td>", b.Html);
            // A bad start date in the filter gives the date error.
            Assert.Contains("请输入正确的日期", b.PostBack(new Dictionary<string, string> { { "StimeBox", "x" }, { "Button1", "查询" } }));
        }

        [Fact]
        public void AnUnreachableGatewayGivesEachPagesFailureMessage()
        {
            var b = Browser.Agent(out int uid);
            // Port 1 makes every connection to this server fail.
            int sid = Cq(uid, "1", out string name);
            string p = Db.Unique("down");
            b.Get("/User/ResultVCurrency.aspx?action=send&sid=" + sid);
            b.PostBack(new Dictionary<string, string> { { "ddlpayType", "10,100" }, { "txtBiLi", "10" }, { "TxtUser", p }, { "TxtMoney", "100" }, { "BtnSend", "发送" } });
            // The manual send reports the connection failure and writes no delivery record.
            Assert.Contains("发送失败，与服务器连接失败", b.Html);
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM SendMsg WHERE MD_ID=@p0", sid));

            // The whole-server page reports the failed port check as soon as it loads.
            Assert.Contains("检查该服务器端口失败", b.Get("/User/MirSend_all.aspx?action=send&sid=" + sid));

            int id = SendErr(uid, sid, p);
            // A failed re-send reports failure and keeps the SendErr row for a later try.
            Assert.Contains("补发失败", b.Get("/User/SendErrList.aspx?action=send&id=" + id));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM SendErr WHERE ID=@p0", id));
        }
    }
}

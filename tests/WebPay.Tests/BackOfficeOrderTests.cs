/*
 * Covers the back office: deducting and returning orders, the licence-guarded reports, resending
 * failed deliveries, game mappings, backup and purging old orders. Tests either drive pages as an
 * administrator through Browser.Admin or, for guarded pages, call the library methods those pages
 * use. User and Pay seed accounts and orders directly, and Col reads one column back by key.
 * Several tests also send a changing request through GetFromElsewhere and show the data stays as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using AdUnion.Web;
using AdUnion.Web.CPA;
using OKXR.Common;
using OKXR.Payment;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>The back office's orders and deductions, reports, failed deliveries, game mappings, backup and purge.
    /// The licence-guarded pages refuse here; their tests begin behind the check, with the library calls those pages make.</summary>
    public class BackOfficeOrderTests
    {
        /// <summary>
        /// Starting order ID: the current ticks cut to their last 11 digits, then times 10, so each
        /// run starts at a different point. Pay increments it for each new OkxrOrderId.
        /// </summary>
        static long next = DateTime.Now.Ticks % 100000000000L * 10;

        static int User(decimal money)
        {
            string name = Db.Unique("bo");
            // Only the balance of these accounts matters; they are never logged in.
            Db.Scalar("INSERT INTO ADUser (UserName, Password, Status, Money) VALUES (@p0, 'x', 1, @p1)", name, money);
            return Convert.ToInt32(Db.Scalar("SELECT ID FROM ADUser WHERE UserName=@p0", name));
        }

        /// <summary>An order of 50 at the merchant's rate 0.8 (his share 40), completed now; its OkxrOrderId.</summary>
        static long Pay(int uid, int status, int payType = 100, int md = 0)
        {
            long id = ++next;
            // Amount 50 at Pay_Price 0.8 gives the merchant's 40. Ag_money 0.95 and Pro_money 2
            // feed the search totals checked later.
            Db.Scalar("INSERT INTO User_Pay_Order (OkxrOrderId, UserId, MD_ID, UserName, PayType, Amount, Pay_Price, Ag_money, Pro_money, Status, CompleteTime) VALUES (@p0, @p1, @p2, 'player', @p3, 50, 0.8, 0.95, 2, @p4, NOW())",
                id, uid, md, payType, status);
            return id;
        }

        static object Col(string col, string table, string key, object id)
        {
            // Column, table and key names go into the query text, and only the key value is a
            // parameter. A missing row reads as null, which the delete and purge checks assert.
            return Db.Scalar("SELECT " + col + " FROM " + table + " WHERE " + key + "=@p0", id);
        }

        [Fact]
        public void KouListDeductsAPaidOrderListsItAndReturnsIt()
        {
            int uid = User(100);
            long paid = Pay(uid, 2), unpaid = Pay(uid, 0);
            var b = Browser.Admin();
            // The same deduction request from elsewhere is ignored, and the order stays at Status
            // 2.
            b.GetFromElsewhere("/Manage/Kou_List.aspx?action=kou&okxrorderid=" + paid);
            Assert.Equal(2, Col("Status", "User_Pay_Order", "OkxrOrderId", paid));
            // From inside, kou sets Status 3, takes back the merchant's 40 (100 − 40 = 60) and
            // redirects to the paid-order list.
            b.Get("/Manage/Kou_List.aspx?action=kou&okxrorderid=" + paid);
            Assert.EndsWith("/Manage/CPSCount.aspx?status=2", b.Url);
            Assert.Equal(3, Col("Status", "User_Pay_Order", "OkxrOrderId", paid));
            Assert.Equal(60m, Col("Money", "ADUser", "ID", uid));
            // An unpaid order (Status 0) isn't deducted, and the balance stays 60.
            b.Get("/Manage/Kou_List.aspx?action=kou&okxrorderid=" + unpaid);
            Assert.Equal(0, Col("Status", "User_Pay_Order", "OkxrOrderId", unpaid));
            Assert.Equal(60m, Col("Money", "ADUser", "ID", uid));

            b.Get("/Manage/Kou_List.aspx");
            // Searching by merchant ID lists the deducted order with its return link, and the
            // deducted total of 40.
            b.PostBack(new Dictionary<string, string> { { "txtgmid", uid.ToString() }, { "Button1", "查询" } });
            Assert.Contains("okxrorderid=" + paid + "\">还</a>", b.Html);
            Assert.Contains("扣量金额：40.00元", b.Html);

            // huan reverses the deduction: Status 2 again and 60 + 40 = 100.
            b.Get("/Manage/Kou_List.aspx?action=huan&okxrorderid=" + paid);
            Assert.Equal(2, Col("Status", "User_Pay_Order", "OkxrOrderId", paid));
            Assert.Equal(100m, Col("Money", "ADUser", "ID", uid));
        }

        [Fact]
        public void KouListReturnsADeductionToTheMerchantAndTakesBackOnlyAPromotersShare()
        {
            int merchant = User(100), promoter = User(0);
            Db.Scalar("INSERT INTO PromotionUser (PID, RegId) VALUES (@p0, @p1)", promoter, merchant);
            long id = Pay(merchant, 2);
            // orderkou_pro moves the 40 share from merchant to promoter: 100 − 40 = 60 and 0 + 40
            // = 40.
            PayMentKou.orderkou_pro(id.ToString());
            Assert.Equal(60m, Col("Money", "ADUser", "ID", merchant));
            Assert.Equal(40m, Col("Money", "ADUser", "ID", promoter));

            var b = Browser.Admin();
            // prohuan gives the share back to the merchant and takes it from the promoter, with
            // Pro_money staying 2.
            b.Get("/Manage/Kou_List.aspx?action=prohuan&okxrorderid=" + id);
            Assert.EndsWith("/Manage/CPSCount.aspx?status=3", b.Url);
            Assert.Equal(2, Col("Status", "User_Pay_Order", "OkxrOrderId", id));
            Assert.Equal(100m, Col("Money", "ADUser", "ID", merchant));
            Assert.Equal(0m, Col("Money", "ADUser", "ID", promoter));
            Assert.Equal(2m, Col("Pro_money", "User_Pay_Order", "OkxrOrderId", id));

            // After a plain kou, which gives the promoter nothing, prohuan still restores the
            // merchant to 100 and leaves the promoter at 0.
            long admins = Pay(merchant, 2);
            b.Get("/Manage/Kou_List.aspx?action=kou&okxrorderid=" + admins);
            b.Get("/Manage/Kou_List.aspx?action=prohuan&okxrorderid=" + admins);
            Assert.Equal(100m, Col("Money", "ADUser", "ID", merchant));
            Assert.Equal(0m, Col("Money", "ADUser", "ID", promoter));
            Assert.Equal(2m, Col("Pro_money", "User_Pay_Order", "OkxrOrderId", admins));
        }

        [Fact]
        public void GuardedPagesShowTheExpiryAlert()
        {
            var b = Browser.Admin();
            // Without a valid licence each of these pages answers with the expiry alert.
            foreach (var page in new[] { "CPSCount.aspx?status=2", "DayCount.aspx", "GMDayCount.aspx", "RecentCount.aspx", "RegUserList.aspx", "SendErrList.aspx", "Data_bei.aspx" })
                Assert.Contains("alert('该网站授权已到期！')", b.Get("/Manage/" + page));
        }

        [Fact]
        public void BehindTheCheckOrderSearchFiltersAndTotals()
        {
            int merchant = User(0), other = User(0), promoter = User(0);
            Db.Scalar("INSERT INTO PromotionUser (PID, RegId) VALUES (@p0, @p1)", promoter, merchant);
            Pay(merchant, 2, 100);
            long deducted = Pay(merchant, 3, 101);
            Pay(other, 2, 100);
            DateTime today = DateTime.Today;
            int total; double money, commission, paid, income;

            // The merchant's two orders today, both 50: money 100, income 2 × 50 × 0.8 = 80,
            // commission 2 × Pro_money 2 = 4, paid 2 × 50 × 0.95 = 95. Status 0 here takes both
            // the paid and the deducted order, and the other user's order stays out.
            var dt = OrderFactory.GetList(new Order { UserId = merchant }, 0, 20, today, today.AddDays(1), 0, out total, out money, out commission, out paid, out income);
            Assert.Equal(2, total);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(new[] { 100.0, 4.0, 95.0, 80.0 }, new[] { money, commission, paid, income });

            // With pay type, order ID and status 3 only the deducted order is left, and its Status
            // maps to the deducted name in OrderStatusEnum.
            dt = OrderFactory.GetList(new Order { UserId = merchant, PayType = 101, OkxrOrderId = (ulong)deducted }, 0, 20, today, today.AddDays(1), 3, out total, out money, out commission, out paid, out income);
            Assert.Equal(1, total);
            Assert.Equal("已扣量", Enum.GetName(typeof(PayMentFactory.OrderStatusEnum), dt.Rows[0]["Status"]));

            // Listing by promoter finds the merchant's two orders through PromotionUser: 2 rows,
            // 100 in all.
            PromotionUserFactory.Get_Pro_PayList(0, promoter, 0, 0, "", 0, "", 0, 20, today, today.AddDays(1), 0, out total, out money, out commission, out paid, out income);
            Assert.Equal(2, total);
            Assert.Equal(100.0, money);
        }

        [Fact]
        public void BehindTheCheckDayReportsAndSignUps()
        {
            int merchant = User(0);
            Pay(merchant, 2, 100);
            Pay(merchant, 2, 101);
            Pay(merchant, 3, 101);

            // DayCount and RecentCount (today as DateTime.Now) call GetDayData, GMDayCount GetGMDayData, each for every agent.
            foreach (var dt in new[] { DayData.GetDayData(DateTime.Now, DateTime.Now, 0), DayData.GetGMDayData(DateTime.Today, DateTime.Today, 0) })
            {
                // The deducted order is left out of both reports: paid 50 + 50 = 100, income 80.
                DataRow row = dt.Select("ID=" + merchant)[0];
                Assert.Equal(new[] { 100.0, 80.0 }, new[] { Convert.ToDouble(row["money"]), Convert.ToDouble(row["gmmoney"]) });
            }
            // A range from two days ago to yesterday has no row for this merchant.
            Assert.Empty(DayData.GetDayData(DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-1), 0).Select("ID=" + merchant));

            for (int i = 0; i < 22; i++)
                Db.Scalar("INSERT INTO RegUser (Uid, UserName, AdsType, Status) VALUES (@p0, 'u', @p1, 0)", merchant, i < 21 ? 0 : 1);
            var regs = new RegUserFactory();
            // Pages hold 20 rows: page 0 has 20 and page 1 the other 2, while Total counts all 22.
            Assert.Equal(20, regs.GetUserList(new RegUserInfo { Uid = merchant }, DateTime.Today, DateTime.Today.AddDays(1)).Rows.Count);
            Assert.Equal(22, regs.Total);
            regs.PageIndex = 1;
            Assert.Equal(2, regs.GetUserList(new RegUserInfo { Uid = merchant }, DateTime.Today, DateTime.Today.AddDays(1)).Rows.Count);
            regs.PageIndex = 0;
            // Filtering by CPS leaves only the AdsType 1 row.
            regs.GetUserList(new RegUserInfo { Uid = merchant }, AdsTypeEnum.CPS, DateTime.Today, DateTime.Today.AddDays(1));
            Assert.Equal(1, regs.Total);
        }

        [Fact]
        public void BehindTheCheckFailedDeliveryIsResentAndItsRowGoes()
        {
            string name = Db.Unique("区"), player = Db.Unique("p");
            Db.Scalar("INSERT INTO Mirdivision (GM_ID, MD_Name, MD_IP, MD_Port, MD_PassWord, MD_Type, MD_Pay, MD_Envir) VALUES (1, @p0, '127.0.0.1', '9901', 'gatewaypass', 'cq', '100,0,10', 'D:\\Mir')", name);
            int md = Convert.ToInt32(Col("MD_Id", "Mirdivision", "MD_Name", name));
            Db.Scalar("INSERT INTO SendErr (UserName, MD_ID, PayType, Money, GM_ID) VALUES (@p0, @p1, 100, 10, 1)", player, md);
            var id = Col("ID", "SendErr", "UserName", player);

            // What SendErrList does for a cq server: the amount plus the pay type's bonus (10%), then the row goes on "0".
            MirDivisionInfo m = MirDivisionFactory.GetMDbyid(md);
            // 10 plus its 10% gives the 11 sent. The player's name appears twice, and the note
            // carries the original 10.00.
            string msg = "Pay," + m.MD_Envir + "," + m.MD_PassWord + "," + player + ",11,2," + player + "  失败重发:10.00";
            Assert.Equal("0", TCPserver.SendConfig(m.MD_IP, int.Parse(m.MD_Port), msg));
            Database.ExecuteNonQuery(CommandType.Text, "delete SendErr where ID = " + id);
            // The gateway's log records each message it got, followed by its reply.
            Assert.Contains(msg + " => 0", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../var/log/gateway.log")));
            Assert.Null(Col("ID", "SendErr", "ID", id));
        }

        [Fact]
        public void BehindTheCheckBackupWritesEachTablesRows()
        {
            // A fresh directory keeps this run's files apart, and finally deletes it even when an
            // assertion fails.
            string dir = "/tmp/" + Db.Unique("webpay-bak") + "/";
            Directory.CreateDirectory(dir);
            try
            {
                // pay_beifen writes one tab-separated file per table, named after the given path
                // with .table.txt appended.
                Database.ExecuteNonQuery(CommandType.StoredProcedure, "pay_beifen", Database.MakeInParam("@datapath", SqlDbType.VarChar, 200, dir + "site.bak"));
                Assert.Contains("\tadmin\t", File.ReadAllText(dir + "site.bak.admin.txt"));
                Assert.True(File.Exists(dir + "site.bak.user_pay_order.txt"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GameMappingIsAddedSwitchedEditedAndDeleted()
        {
            // Removes any cs mapping left over, so the add below reports success.
            Db.Scalar("DELETE FROM GameModel WHERE gamebs='cs'");
            var b = Browser.Admin();
            b.Get("/Manage/Edit_GameModel.aspx");
            b.PostBack(new Dictionary<string, string> { { "ddlbs", "cs" }, { "txtgamename", "传世" }, { "ddlsqltype", "mssql" }, { "txtdbname", "game" },
                { "txttablename", "players" }, { "txtuserfield", "account" }, { "txtmoneyfield", "gold" }, { "btnok", "保存" } });
            Assert.Contains("添加成功", b.Html);
            Assert.Equal("gold", Col("moneyfield", "GameModel", "gamebs", "cs"));

            // actoin=sta sets gamestatus to type. The list then offers the opposite switch, here
            // the enable link once the mapping is off.
            b.Get("/Manage/GameModelManage.aspx?actoin=sta&type=1&gamebs=cs");
            Assert.Equal(1, Col("gamestatus", "GameModel", "gamebs", "cs"));
            Assert.Contains("type=1&gamebs=cs\" >开启</a>", b.Get("/Manage/GameModelManage.aspx?actoin=sta&type=0&gamebs=cs"));
            Assert.Equal(0, Col("gamestatus", "GameModel", "gamebs", "cs"));

            // The edit page preselects the saved database type.
            Assert.Contains("<option selected=\"selected\" value=\"mssql\">", b.Get("/Manage/Edit_GameModel.aspx?type=edit&gamebs=cs"));
            // A delete from elsewhere is ignored; the row goes only when the same request comes
            // from inside.
            b.GetFromElsewhere("/Manage/Edit_GameModel.aspx?type=del&gamebs=cs");
            Assert.Equal("cs", Col("gamebs", "GameModel", "gamebs", "cs"));
            Assert.Contains("删除成功", b.Get("/Manage/Edit_GameModel.aspx?type=del&gamebs=cs"));
            Assert.Null(Col("gamebs", "GameModel", "gamebs", "cs"));
        }

        [Fact]
        public void DeleteFillRefusesWrongPasswordAndRecentDatesThenPurgesOlderRows()
        {
            long old = Pay(User(0), 2);
            // The order is backdated so it falls before the purge cut-off.
            Db.Scalar("UPDATE User_Pay_Order SET AddTime='2000-01-01' WHERE OkxrOrderId=@p0", old);
            var b = Browser.Admin();
            b.Get("/Manage/Delete_fill.aspx");
            // The page asks for an operation password first, and the purge asks for it again in
            // txtcaozuo.
            b.PostBack(new Dictionary<string, string> { { "TextBox2", "wrong" }, { "Button3", "确定" } });
            Assert.Contains("密码输入有误", b.Html);
            b.PostBack(new Dictionary<string, string> { { "TextBox2", "oper888" }, { "Button3", "确定" } });
            b.PostBack(new Dictionary<string, string> { { "EtimeBox", "2001-01-01" }, { "txtcaozuo", "wrong" }, { "Button1", "清理" } });
            Assert.Contains("你没有权限使用该功能！", b.Html);
            // A cut-off three days back lies within the last week, so it is refused and the order
            // stays.
            b.PostBack(new Dictionary<string, string> { { "EtimeBox", DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd") }, { "txtcaozuo", "oper888" }, { "Button1", "清理" } });
            Assert.Contains("对不起只能清理一周之前数据", b.Html);
            Assert.NotNull(Col("ID", "User_Pay_Order", "OkxrOrderId", old));
            // With a cut-off a year after the backdated AddTime, the order is purged.
            b.PostBack(new Dictionary<string, string> { { "EtimeBox", "2001-01-01" }, { "txtcaozuo", "oper888" }, { "Button1", "清理" } });
            Assert.Contains("数据清理成功", b.Html);
            Assert.Null(Col("ID", "User_Pay_Order", "OkxrOrderId", old));
        }
    }
}

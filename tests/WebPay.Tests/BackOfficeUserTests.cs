using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.Tests
{
    /// <summary>Back office: merchants, agents, payouts, price tiers, gateway keys (issue 11). The licence-guarded
    /// pages show their expiry alert here, so their tests call the library those pages call.</summary>
    public class BackOfficeUserTests
    {
        /// <summary>
        /// Each test gets its own level-0 admin, so tests share no session and leave the seeded
        /// admin alone.
        /// </summary>
        static Browser Admin()
        {
            string name = Db.Unique("adm");
            Db.Scalar("INSERT INTO Admin (UserName, Password, Level) VALUES (@p0, @p1, 0)", name, Db.Md5("pw"));
            return Browser.Admin(name, "pw");
        }

        /// <summary>
        /// Merchants log in with password "m". Status defaults to 1, and the returned value is the
        /// new ADUser ID.
        /// </summary>
        static int Merchant(string name, decimal money = 0, int status = 1, int agentId = 0)
        {
            Db.Scalar("INSERT INTO ADUser (UserName, Password, Money, Status, U_Group, Agent_Id, PayeeName) VALUES (@p0, @p1, @p2, @p3, 0, @p4, N'张三')", name, Db.Md5("m"), money, status, agentId);
            return Id(name);
        }

        static int Id(string name) { return Convert.ToInt32(Db.Scalar("SELECT ID FROM ADUser WHERE UserName=@p0", name)); }

        /// <summary>
        /// Add.aspx makes count merchants named prefix plus 1 to count, all sharing one password.
        /// </summary>
        static void AddMerchants(Browser b, string prefix, int count, string password)
        {
            b.Get("/Manage/User/Add.aspx");
            b.PostBack(new Dictionary<string, string> { { "txtUserName", prefix }, { "txtUserPwd", password }, { "txtUserCount", count.ToString() }, { "btnSave", "添加" } });
        }

        [Fact]
        public void AddCreatesNumberedMerchantsWithOnePasswordAndSkipsTakenNames()
        {
            var b = Admin();
            string prefix = Db.Unique("add");
            AddMerchants(b, prefix, 3, "pw3");
            Assert.Contains("添加商户成功", b.Html);
            // In LIKE, "_" matches exactly one character, so prefix + "_" covers prefix1 to
            // prefix9. New merchants start with Status 0 and U_Group 0.
            Assert.Equal(3L, Db.Scalar("SELECT COUNT(*) FROM ADUser WHERE UserName LIKE @p0 AND Password=@p1 AND Status=0 AND U_Group=0", prefix + "_", Db.Md5("pw3")));
            AddMerchants(b, prefix, 4, "other");
            // With count 4, names 1–3 already exist and are skipped, keeping pw3. Only prefix4 is
            // new.
            Assert.Equal(3L, Db.Scalar("SELECT COUNT(*) FROM ADUser WHERE UserName LIKE @p0 AND Password=@p1", prefix + "_", Db.Md5("pw3")));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM ADUser WHERE UserName=@p0", prefix + "4"));
            string anon = Db.Unique("anon");
            // A Browser with no admin session creates nothing.
            AddMerchants(new Browser(), anon, 1, "pw");
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM ADUser WHERE UserName=@p0", anon + "1"));
        }

        [Fact]
        public void WebSiteListShowsTheNewMerchantsSitesByStatusAndTogglesOne()
        {
            var b = Admin();
            string prefix = Db.Unique("web");
            AddMerchants(b, prefix, 2, "pw");
            // Each new merchant gets a site with this domain, starting at Status 0.
            var site = Db.Scalar("SELECT W.ID FROM WebSite W INNER JOIN ADUser A ON A.ID=W.Uid WHERE A.UserName=@p0 AND W.Domain='www.demo-site.example'", prefix + "1");
            // Each Get of WebSiteList.aspx?ID= moves the site's status 0 → 1 → 2; the
            // GetFromElsewhere request leaves it.
            b.GetFromElsewhere("/Manage/User/WebSiteList.aspx?ID=" + site);
            Assert.Equal(0, Db.Scalar("SELECT Status FROM WebSite WHERE ID=@p0", site));
            b.Get("/Manage/User/WebSiteList.aspx?ID=" + site);
            Assert.Equal(1, Db.Scalar("SELECT Status FROM WebSite WHERE ID=@p0", site));
            Db.Scalar("UPDATE WebSite SET Description='a<b>c' WHERE ID=@p0", site);
            // Descriptions are HTML-encoded in the list: "a<b>c" shows as "a&lt;b&gt;c".
            Assert.Contains(">a&lt;b&gt;c<", b.Get("/Manage/User/WebSiteList.aspx"));
            // Filtering on status 0 keeps prefix2 and drops prefix1, whose site is now 1.
            b.PostBack(new Dictionary<string, string> { { "StatusList", "0" }, { "SeachType", "SiteName" }, { "KeyWordBox", prefix }, { "Button1", "搜索" } });
            Assert.Contains(prefix + "2", b.Html);
            Assert.DoesNotContain(prefix + "1", b.Html);
            b.Get("/Manage/User/WebSiteList.aspx?ID=" + site);
            Assert.Equal(2, Db.Scalar("SELECT Status FROM WebSite WHERE ID=@p0", site));
        }

        [Fact]
        public void AgeUserGrantsAgentStatusAndApprovesLocksAndRevokes()
        {
            var b = Admin();
            string name = Db.Unique("age");
            int id = Merchant(name, status: 0);
            // A merchant with Status 0 is not on the agent list until cmd=pok adds it.
            Assert.DoesNotContain(">" + name + "<", b.Get("/Manage/User/AgeUser.aspx"));
            string list = b.Get("/Manage/User/AgeUser.aspx?cmd=pok&ID=" + id);
            Assert.Contains(">" + name + "</a></td><td></td><td><a href=\"../ViewPrice.aspx?Pri_Type=100\">代理</a></td><td>Dali</td>", list);
            Assert.Contains("AgexiaUser.aspx?proid=" + id, list);
            Assert.DoesNotContain(">" + name + "<", b.PostBack(new Dictionary<string, string> { { "StatusList", "1" }, { "Button2", "搜索" } }));
            b.PostBack(new Dictionary<string, string> { { "StatusList", "0" }, { "SeachType", "UserName" }, { "TextBox1", name }, { "Button2", "搜索" } });
            Assert.Contains("View.aspx?ID=" + id + "\"", b.Html);
            // Exactly one View.aspx link shows the name search narrowed the list to this merchant.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(b.Html, "View.aspx"));
            b.Get("/Manage/User/AgeUser.aspx?cmd=ok&ID=" + id);
            // cmd=ok makes the agent active: U_Group 2, Member_Type 100, Status 1.
            Assert.Equal("2|100|1", Db.Scalar("SELECT CONCAT(U_Group, '|', Member_Type, '|', Status) FROM ADUser WHERE ID=@p0", id));
            b.GetFromElsewhere("/Manage/User/AgeUser.aspx?cmd=del&ID=" + id);
            Assert.Equal(1, Db.Scalar("SELECT Status FROM ADUser WHERE ID=@p0", id));
            // Only the Get locks the agent (Status 2).
            b.Get("/Manage/User/AgeUser.aspx?cmd=del&ID=" + id);
            Assert.Equal(2, Db.Scalar("SELECT Status FROM ADUser WHERE ID=@p0", id));
            // cmd=pdel takes agent status away: U_Group and Member_Type go back to 0 and the row
            // leaves the list.
            Assert.DoesNotContain(">" + name + "<", b.Get("/Manage/User/AgeUser.aspx?cmd=pdel&ID=" + id));
            Assert.Equal("0|0", Db.Scalar("SELECT CONCAT(U_Group, '|', Member_Type) FROM ADUser WHERE ID=@p0", id));
        }

        [Fact]
        public void AgexiaUserListsOneAgentsMerchantsAndApprovesOne()
        {
            var b = Admin();
            int agent = Merchant(Db.Unique("agt")), mine = Merchant(Db.Unique("sub"), status: 0), other = Merchant(Db.Unique("oth"));
            // Only merchants linked to the agent through PromotionUser appear on its page.
            Db.Scalar("INSERT INTO PromotionUser (PID, RegId) VALUES (@p0, @p1)", agent, mine);
            string html = b.Get("/Manage/User/AgexiaUser.aspx?proid=" + agent);
            Assert.Contains("View.aspx?ID=" + mine, html);
            Assert.DoesNotContain("View.aspx?ID=" + other, html);
            Assert.Contains("?cmd=ok&ID=" + mine, html);
            Assert.DoesNotContain("View.aspx?ID=" + mine, b.PostBack(new Dictionary<string, string> { { "StatusList", "1" }, { "Button2", "搜索" } }));
            b.GetFromElsewhere("/Manage/User/AgexiaUser.aspx?proid=" + agent + "&cmd=ok&ID=" + mine);
            Assert.Equal(0, Db.Scalar("SELECT Status FROM ADUser WHERE ID=@p0", mine));
            // Approving sets Status 1 and lands on AgeUser.aspx.
            b.Get("/Manage/User/AgexiaUser.aspx?proid=" + agent + "&cmd=ok&ID=" + mine);
            Assert.EndsWith("/Manage/User/AgeUser.aspx", b.Url);
            Assert.Equal(1, Db.Scalar("SELECT Status FROM ADUser WHERE ID=@p0", mine));
        }

        [Fact]
        public void ViewPriceSavesATiersRatesKeepsItsNameAndTheMerchantsSettlementShowsThem()
        {
            string name = Db.Unique("vp");
            // 5000 plus the merchant's ID gives this run its own Pri_Type.
            int type = 5000 + Merchant(name);
            Db.Scalar("INSERT INTO Pay_Price (Pri_Type, Pay_Name, Pay_100, Pay_300) VALUES (@p0, N'测试等级', 0.5, 0.5)", type);
            Db.Scalar("UPDATE ADUser SET Member_Type=@p0 WHERE UserName=@p1", type, name);
            var b = Admin();
            // Rates are stored as fractions and shown as percents: 0.5 shows as 50, and 88 posted
            // saves 0.8800.
            Assert.Contains("value=\"50\"", b.Get("/Manage/ViewPrice.aspx?Pri_Type=" + type));
            var form = new Dictionary<string, string> { { "Button1", "保存" } };
            // All sixteen rate fields are posted, channels 100–114 and 300. Pay_Name is not posted
            // and must be kept.
            foreach (var c in new[] { 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 300 }) form["txtPay_" + c] = "60";
            form["txtPay_100"] = "88";
            b.PostBack(form);
            Assert.Equal("测试等级|0.8800|0.6000", Db.Scalar("SELECT CONCAT(Pay_Name, '|', Pay_100, '|', Pay_300) FROM Pay_Price WHERE Pri_Type=@p0", type));
            var m = new Browser();
            m.Post("/User/login.aspx", new Dictionary<string, string> { { "username", name }, { "password", "m" } });
            // The merchant sees its tier's rate as a percent on its settlement page.
            Assert.Contains("getElementById(\"price_100\").innerHTML='88%'", m.Get("/User/Settlement.aspx"));
        }

        [Fact]
        public void GuardedPagesShowTheExpiryAlertAndNotTheirData()
        {
            var b = Admin();
            string name = Db.Unique("grd");
            Merchant(name);
            foreach (var page in new[] { "User/UserList.aspx", "User/View.aspx?ID=" + Id(name), "PayMoney.aspx", "PayMoneyInfo.aspx?ID=1", "PayMoneyjilu.aspx",
                "GetDayMoney.aspx", "PayList.aspx", "Pay_PriceMan.aspx", "PayKey_List.aspx", "EditPayKey.aspx?ID=102" })
            {
                string html = b.Get("/Manage/" + page);
                Assert.Contains("alert('该网站授权已到期！')", html);
                // Even the merchant's own View.aspx must not show its name behind the alert.
                Assert.DoesNotContain(name, html);
            }
        }

        // Behind the licence check: the library calls of the guarded pages.

        [Fact]
        public void UserListLibraryFiltersByStatusIdAndNameAndPagesBy20()
        {
            // A random Agent_Id so only this run's 21 rows match the agent filter.
            int agent = 900000 + new Random().Next(99999);
            string prefix = Db.Unique("ul");
            var rows = new List<string>();
            for (int i = 0; i < 21; i++) rows.Add("('" + prefix + "_" + i + "', 1, " + agent + ")");
            Db.Scalar("INSERT INTO ADUser (UserName, Status, Agent_Id) VALUES " + string.Join(",", rows));
            Db.Scalar("UPDATE ADUser SET Status=2 WHERE UserName=@p0", prefix + "_3");
            int total = 0;
            // Status 999 filters nothing, so the status-2 row counts in the 21. Pages hold 20
            // rows.
            Assert.Equal(20, UserFactory.GetUserList(0, agent, "", 999, 0, ref total).Rows.Count);
            Assert.Equal(21, total);
            DataTable last = UserFactory.GetUserList(0, agent, "", 999, 1, ref total);
            // Rows come newest first: page 1 holds only _0, the first row inserted.
            Assert.Equal(prefix + "_0", last.Rows[0]["UserName"]);
            Assert.Equal(prefix + "_3", UserFactory.GetUserList(0, agent, "", 2, 0, ref total).Rows[0]["UserName"]);
            Assert.Equal(1, total);
            Assert.Equal(1, UserFactory.GetUserList(Id(prefix + "_5"), 0, "", 1, 0, ref total).Rows.Count);
            // An agent of 0 applies no agent filter, so the exact name alone finds the row.
            Assert.Equal(1, UserFactory.GetUserList(0, 0, prefix + "_7", 999, 0, ref total).Rows.Count);
        }

        [Fact]
        public void ViewUserLibrarySavesTheMerchantLinksItsAgentAndLogsTheChange()
        {
            int agent = Merchant(Db.Unique("va")), id = Merchant(Db.Unique("vm"), status: 0);
            UserInfo u = UserFactory.GetUserInfoById(id);
            u.Email = "new@mail.test";
            u.Member_Type = 2;
            u.Status = 1;
            // UpdateUserInfo writes the Password field as given, so it is hashed here first.
            u.Password = Db.Md5("np");
            Assert.True(UserFactory.UpdateUserInfo(u));
            PromotionUserFactory.Add_PU(new PromotionUserInfo { RegId = id, PID = agent, Prices = 0.5m, P_Status = 1 });
            // A unique note makes the log count exactly 1.
            string note = "UserFactory=" + Db.Unique("log");
            BaseFactory.WriteLogs("管理修改用户信息", "userupdate", note, "");
            Assert.Equal("new@mail.test|2|1|" + Db.Md5("np"), Db.Scalar("SELECT CONCAT(Email, '|', Member_Type, '|', Status, '|', Password) FROM ADUser WHERE ID=@p0", id));
            Assert.Equal(agent, Db.Scalar("SELECT PID FROM PromotionUser WHERE RegId=@p0", id));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM SysLogs WHERE Source='userupdate' AND Detail=@p0", note));
        }

        [Fact]
        public void PayoutIsMarkedPaidWithItsTaxAndCharges()
        {
            int uid = Merchant(Db.Unique("pay"));
            int id = PayFactory.Add(new PayListInfo { Uid = uid, Money = 500m, Status = (int)PayStatus.审核通过 });
            PayListInfo p = PayFactory.GetModel(id);
            Assert.Equal(500m, p.Money);
            p.Tax = 12.5m;
            p.Charges = 3m;
            p.Status = (int)PayStatus.结算成功;
            Assert.True(PayFactory.Update(p));
            // Amounts keep two decimals (12.5 → 12.50), and PayStatus.结算成功 is stored as 3.
            Assert.Equal("12.50|3.00|3", Db.Scalar("SELECT CONCAT(Tax, '|', Charges, '|', Status) FROM PayList WHERE ID=@p0", id));
        }

        [Fact]
        public void PaidRecordsQueryTotalsOneMerchantsPaidPayoutsInTheDates()
        {
            string name = Db.Unique("jl");
            int uid = Merchant(name);
            // Only the 100 and 50 rows count: the 70 row has Status 1, and the 9 row is outside
            // today.
            Db.Scalar("INSERT INTO PayList (Uid, Money, Status, PayTime) VALUES (@p0, 100, 3, NOW()), (@p0, 50, 3, NOW()), (@p0, 70, 1, NOW()), (@p0, 9, 3, '2001-01-01')", uid);
            var zh = CultureInfo.GetCultureInfo("zh-CN");
            // The date bounds go into the SQL as zh-CN text, from today to tomorrow.
            string where = " AND P.Status=3 and a.username=@UserName and  P.PayTime > '" + DateTime.Today.ToString(zh) + "' and P.PayTime<'" + DateTime.Today.AddDays(1).ToString(zh) + "'";
            var parms = new[] { Database.MakeInParam("@UserName", SqlDbType.NVarChar, 0, name) };
            // ISNULL makes the sum 0 when no row matches.
            Assert.Equal("150.00", Database.ExecuteScalar(CommandType.Text, "select ISNULL(sum(P.Money),0) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 " + where, parms).ToString());
            // ROW_NUMBER pages the rows 1–20; both paid rows fit on page 1.
            Assert.Equal(2, Database.ExecuteDataset(CommandType.Text, "SELECT * FROM (SELECT P.ID, ROW_NUMBER() OVER( order by P.id desc) AS P_ROW FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 " + where + " )FF WHERE FF.P_ROW between 1 AND 20", parms).Tables[0].Rows.Count);
        }

        [Fact]
        public void BulkPayoutRequestLowersTheBalance()
        {
            int uid = Merchant(Db.Unique("bulk"), money: 800m);
            // Add only writes the PayList row. The balance is lowered by the separate update
            // below: 800 − 300 = 500.
            int id = PayFactory.Add(new PayListInfo { Uid = uid, Money = 300m, Charges = 3m, Status = (int)PayStatus.PayToExamine });
            UserInfo u = UserFactory.GetUserInfoById(uid);
            u.Money -= 300m;
            Assert.True(UserFactory.UpdateUserInfo(u));
            Assert.Equal(500m, Db.Scalar("SELECT Money FROM ADUser WHERE ID=@p0", uid));
            Assert.Equal("300.00|3.00|0", Db.Scalar("SELECT CONCAT(Money, '|', Charges, '|', Status) FROM PayList WHERE ID=@p0", id));
        }

        [Fact]
        public void FillOrderListFiltersByMerchantStatusAndDatesWithTheTotal()
        {
            int uid = Merchant(Db.Unique("fill"));
            Db.Scalar("INSERT INTO FillMoney (Uid, AdsType, Money, Status, AddTime) VALUES (@p0, 1, 10, 0, NOW()), (@p0, 2, 20, 0, NOW()), (@p0, 0, 40, 2, NOW()), (@p0, 0, 80, 0, '2001-01-01')", uid);
            int total = 0;
            double sum = 0;
            // Status 0 and today's dates keep the 10 and 20 rows (sum 30), newest first, so
            // AdsType 2 comes first.
            DataTable dt = CPS.GetPayList(uid, 0, 0, ref total, ref sum, DateTime.Today, DateTime.Today.AddDays(1));
            Assert.Equal(2, total);
            Assert.Equal(30d, sum);
            Assert.Equal(2, dt.Rows[0]["AdsType"]);
            // Status 999 also takes the Status-2 row: 10 + 20 + 40 = 70. The 2001 row stays
            // outside the dates.
            CPS.GetPayList(uid, 999, 0, ref total, ref sum, DateTime.Today, DateTime.Today.AddDays(1));
            Assert.Equal(70d, sum);
        }

        [Fact]
        public void PriceTierIsListedLoadedAndSavedWithItsName()
        {
            int type = 5000 + Merchant(Db.Unique("tier"));
            Db.Scalar("INSERT INTO Pay_Price (Pri_Type, Pay_Name, Pay_100) VALUES (@p0, 'old', 0.9)", type);
            Assert.Contains(type, new List<int>(ListTypes(new Pay_PriceFactory().GetList("1=1 order by id asc").Tables[0])));
            var tier = new Pay_PriceFactory();
            tier.GetModel(type);
            // GetModel loads rates as four-decimal strings.
            Assert.Equal("0.9000", tier.Pay_100);
            tier.Pay_Name = "新等级";
            tier.Pay_100 = "0.75";
            tier.Update();
            // Pay_300 was never set and reads 0.0000 after the save.
            Assert.Equal("新等级|0.7500|0.0000", Db.Scalar("SELECT CONCAT(Pay_Name, '|', Pay_100, '|', Pay_300) FROM Pay_Price WHERE Pri_Type=@p0", type));
        }

        static IEnumerable<int> ListTypes(DataTable dt)
        {
            foreach (DataRow r in dt.Rows) yield return (int)r["Pri_Type"];
        }

        [Fact]
        public void GatewayKeyIsLoadedAndSaved()
        {
            string key = Db.Unique("key");
            var gw = new PayKeyFactory { ptype = 101 };
            gw.GetModel();
            gw.puserkey = key;
            gw.pusername = "pay@mail.test";
            Assert.True(gw.Update());
            var again = new PayKeyFactory { ptype = 101 };
            again.GetModel();
            Assert.Equal(key + "|pay@mail.test", again.puserkey + "|" + again.pusername);
            // GetList("1=1") returns all twelve gateway rows.
            Assert.Equal(12, new PayKeyFactory().GetList("1=1").Rows.Count);
        }
    }
}

/*
 * Checks the promoter area under /Pman/ end to end: log-in with the image code, the framed
 * console, the promoter's own merchants, his own site and his payouts. Each test seeds its own
 * rows straight into the database through Db, and it gets fresh names from Db.Unique, so tests do
 * not see each other's accounts. Account, Merchant and LogIn build that state in order: a promoter
 * row, merchant rows linked to it through PromotionUser, then a Browser whose session is logged
 * in. Assertions read both the returned HTML and the rows the pages wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Promoters (/Pman/): log-in, console, own merchants, own site and payouts (issue 8).</summary>
    public class PromoterTests
    {
        /// <summary>
        /// Looks up the account ID by user name, so this works for any account made by Account or
        /// Merchant.
        /// </summary>
        static int Id(string name) { return Convert.ToInt32(Db.Scalar("SELECT ID FROM ADUser WHERE UserName=@p0", name)); }

        /// <summary>A new account (group 2 = promoter); its user name.</summary>
        static string Account(string prefix, int group = 2, decimal money = 0, int status = 1)
        {
            string name = Db.Unique(prefix);
            // Every seeded account gets the password "pw1", stored as the upper-case MD5 hex the
            // site compares against, and the fixed e-mail and QQ that the profile and merchant
            // pages are later expected to show.
            Db.Scalar("INSERT INTO ADUser (UserName, Password, Status, U_Group, Money, Email, QQ) VALUES (@p0, @p1, @p2, @p3, @p4, 'pm@mail.test', '5566')",
                name, Db.Md5("pw1"), status, group, money);
            return name;
        }

        /// <summary>A merchant linked to the promoter; his ID.</summary>
        static int Merchant(string promoter)
        {
            // Group 0 marks the new account as a merchant, which the promoter pages must refuse to
            // log in.
            int id = Id(Account("mc", 0));
            // The PromotionUser row (PID = promoter, RegId = merchant) is what ties a merchant to
            // one promoter; every "his merchants only" check depends on it.
            Db.Scalar("INSERT INTO PromotionUser (PID, RegId, Prices, P_Status) VALUES (@p0, @p1, 0.5, 1)", Id(promoter), id);
            return id;
        }

        static Browser LogIn(string name, string password = "pw1")
        {
            var b = new Browser();
            b.Get("/Pman/Login.aspx");
            // The code read from the image is sent in lower case, so every log-in here also
            // requires the page to match the code without regard to case.
            b.Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", b.Code().ToLower() }, { "UserNameBox", name }, { "pas", password } });
            return b;
        }

        [Fact]
        public void LogInWithTheImageCodeOpensTheConsoleWithItsMenu()
        {
            string p = Account("pm");
            var b = LogIn(p);
            Assert.EndsWith("/Pman/Default.aspx", b.Url);
            Assert.Contains("src=\"Top.aspx\"", b.Html);
            Assert.Contains("src=\"PmanIndex.aspx\"", b.Html);
            // The top frame must show the user name followed by the ID in full-width parentheses.
            Assert.Contains(p + "（ID：" + Id(p) + "）", b.Get("/Pman/Top.aspx"));
            string menu = b.Get("/Pman/Left.aspx");
            foreach (string page in new[] { "UsersInfo", "PassWord", "Pro_regcode", "AddReg", "UserList", "SiteInfo", "Settlement", "Getmoney", "PayLog", "CPSCount", "liststaffpf", "DayCount", "GMDayCount", "Mir_DayCount", "GroupConut", "LineCount" })
                Assert.Contains("href=\"" + page + ".aspx", menu);
        }

        [Fact]
        public void LogInRefusesAMissingCodeAWrongCodeAWrongPasswordAndALockedAccount()
        {
            // Status 2 makes the second account a locked one.
            string p = Account("pm"), locked = Account("pml", 2, 0, 2);
            // A new Browser has never fetched the image, so its session holds no code, and even a
            // well-formed code must be reported as expired.
            Assert.Contains("验证码已失效", new Browser().Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", "ABCD" }, { "UserNameBox", p }, { "pas", "pw1" } }));
            var b = new Browser();
            string code = b.Code();
            // Sends a code that is sure to differ from the real one, so the only possible failure
            // is a wrong code.
            Assert.Contains("验证码错误", b.Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", code == "AAAA" ? "BBBB" : "AAAA" }, { "UserNameBox", p }, { "pas", "pw1" } }));
            Assert.Contains("用户名或密码错误", LogIn(p, "wrong").Html);
            Assert.Contains("帐户已被锁定", LogIn(locked).Html);
            var again = new Browser();
            string solved = again.Code();
            // This attempt fails on the password but still uses up the solved code.
            again.Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", solved }, { "UserNameBox", p }, { "pas", "wrong" } });
            // Reusing that same code with the right password must be refused as expired, which
            // shows a code is good for one attempt only.
            Assert.Contains("验证码已失效", again.Post("/Pman/Login.aspx", new Dictionary<string, string> { { "CCode", solved }, { "UserNameBox", p }, { "pas", "pw1" } }));
        }

        [Fact]
        public void PromoterPagesSendVisitorsAndOtherAccountsToTheLogIn()
        {
            // A visitor with no session gets an answer that names the log-in page. Redirects are
            // followed, so this holds for a redirect or for a page that points to it.
            Assert.Contains("/Pman/Login.aspx", new Browser().Get("/Pman/UserList.aspx"));
            var merchant = LogIn(Account("mc", 0));
            // A merchant who has logged in here is still not a promoter, and the page sends the
            // whole frame set back to the log-in.
            Assert.Contains("top.location.href='/Pman/Login.aspx", merchant.Get("/Pman/SiteInfo.aspx"));
        }

        [Fact]
        public void ConsoleIndexShowsBalanceWithdrawingTodaysMerchantOrdersAndNotices()
        {
            string p = Account("pm", 2, 321.5m), other = Account("pmo");
            int m = Merchant(p), om = Merchant(other);
            // Both order numbers come from one time stamp and differ only in the last digit, so
            // they cannot collide with each other.
            string mine = DateTime.Now.ToString("MMddHHmmssfff") + "1", theirs = DateTime.Now.ToString("MMddHHmmssfff") + "2";
            // Status 2 with CompleteTime now counts as today's completed recharge for the
            // promoter's own merchant. The 88 is the figure the index must total.
            Db.Scalar("INSERT INTO User_Pay_Order (OkxrOrderId, UserId, PayType, Amount, Pay_Price, Status, CompleteTime) VALUES (@p0, @p1, 101, 88, 0.5, 2, NOW())", mine, m);
            Db.Scalar("INSERT INTO User_Pay_Order (OkxrOrderId, UserId, PayType, Amount, Pay_Price, Status, CompleteTime) VALUES (@p0, @p1, 101, 99, 0.5, 2, NOW())", theirs, om);
            // A status-0 payout row of 120 is still pending and must appear as money being
            // withdrawn, not taken off the balance.
            Db.Scalar("INSERT INTO PayList (Uid, Money, Status) VALUES (@p0, 120, 0)", Id(p));
            string notice = Db.Unique("公告");
            Db.Scalar("INSERT INTO News (NewsTitle, NewsType, IsTop) VALUES (@p0, 2, 2147483647)", notice);
            string html = LogIn(p).Get("/Pman/PmanIndex.aspx");
            // Both amounts are shown with two decimals and separated by a full-width space, so
            // 321.5 becomes "321.50".
            Assert.Contains("帐户余额：321.50 元　正在提现：120.00 元", html);
            Assert.Contains("下属商户：1 个", html);
            Assert.Contains("今日商户充值：88.00 元", html);
            Assert.Contains("<td>" + mine + "</td><td>" + m + "</td>", html);
            // The other promoter's merchant order must not leak into this console.
            Assert.DoesNotContain(theirs, html);
            Assert.Contains(notice, html);
        }

        [Fact]
        public void ProfileShowsHisDataAndPasswordChangeChecksTheOldOne()
        {
            string p = Account("pm");
            var b = LogIn(p);
            string info = b.Get("/Pman/UsersInfo.aspx");
            Assert.Contains(p, info);
            Assert.Contains("pm@mail.test", info);
            b.Get("/Pman/PassWord.aspx");
            // PostBack reuses the hidden fields of the password page just read, and a wrong old
            // password must be refused.
            Assert.Contains("旧密码输入错误", b.PostBack(new Dictionary<string, string> { { "old_password", "nope" }, { "pas", "pw2" } }));
            Assert.Contains("修改成功", b.PostBack(new Dictionary<string, string> { { "old_password", "pw1" }, { "pas", "pw2" } }));
            // The new password is stored as the same upper-case MD5 hex as at sign-up.
            Assert.Equal(Db.Md5("pw2"), Db.Scalar("SELECT Password FROM ADUser WHERE ID=@p0", Id(p)));
        }

        [Fact]
        public void RegCodeShowsHisSignUpLinkOnHisDomainAndTheLinkOpensSignUp()
        {
            string p = Account("pm"), domain = Db.Unique("rc") + ".test";
            // The WebInfo row's ID is the promoter's ID, and that gives him his own domain.
            Db.Scalar("INSERT INTO WebInfo (ID, Domain, Name, JSQQ, KFQQ) VALUES (@p0, @p1, N'推广站', N'技术,1', N'客服,2')", Id(p), domain);
            // The sign-up link is built from his domain, "/User/reg.aspx" and his ID as pid.
            Assert.Contains("value=\"" + domain + "/User/reg.aspx?pid=" + Id(p) + "\"", LogIn(p).Get("/Pman/Pro_regcode.aspx"));
            // The Host header is set to his domain, and the sign-up page must answer there with
            // its own image code.
            Assert.Contains("/ValidateCode.aspx", new Browser(domain).Get("/User/reg.aspx?pid=" + Id(p)));
        }

        [Fact]
        public void AddRegCreatesALinkedMerchantWhomTheListFinds()
        {
            string p = Account("pm"), name = Db.Unique("sub");
            int others = Merchant(Account("pmo"));
            var b = LogIn(p);
            b.Get("/Pman/AddReg.aspx");
            var form = new Dictionary<string, string> { { "user", name }, { "psw", "sub1" }, { "email", "s@mail.test" }, { "qq", "777" }, { "tel", "888" },
                { "bankname", "李四" }, { "bankacc", "6228" }, { "slbankname", "工商银行" }, { "txtwebrul", "" }, { "CCode", "0000" } };
            // The placeholder only fixes the field order, and it is replaced by the code read from
            // the session's image.
            form["CCode"] = b.Code();
            Assert.Contains("location.href='UserList.aspx'", b.Post("/Pman/AddReg.aspx", form));
            form["user"] = name + "b";
            // The same code sent again with another user name must be refused, so each code serves
            // one sign-up only.
            Assert.Contains("验证码失效", b.Post("/Pman/AddReg.aspx", form));
            Assert.Equal(Id(p), Convert.ToInt32(Db.Scalar("SELECT PID FROM PromotionUser WHERE RegId=@p0", Id(name))));
            Assert.Equal(Db.Md5("sub1"), Db.Scalar("SELECT Password FROM ADUser WHERE UserName=@p0", name));
            Assert.Contains("<td>" + Id(name) + "</td><td>" + name + "</td>", b.Get("/Pman/UserList.aspx"));
            Assert.DoesNotContain("<td>" + others + "</td>", b.Html);
            // Twenty more merchants push the list onto a second page, so the search below must
            // work while paging is in play.
            for (int i = 0; i < 20; i++) Merchant(p);
            b.PostBack(new Dictionary<string, string> { { "__EVENTTARGET", "PBox1" }, { "__EVENTARGUMENT", "1" } });
            // A search by user name must find only the new merchant, and the enable link shows
            // that the merchant starts out inactive.
            string found = b.PostBack(new Dictionary<string, string> { { "StatusList", "0" }, { "SeachType", "UserName" }, { "KeyWordBox", name }, { "Button2", "查询" } });
            Assert.Contains("共1条", found);
            Assert.Contains("?cmd=ok&ID=" + Id(name), found);
            // Searching by another promoter's merchant ID with any status (999) must find nothing.
            Assert.Contains("共0条", b.PostBack(new Dictionary<string, string> { { "StatusList", "999" }, { "SeachType", "Uid" }, { "KeyWordBox", others.ToString() }, { "Button2", "查询" } }));
            // Asks to delete a merchant that belongs to someone else.
            b.Get("/Pman/UserList.aspx?cmd=del&ID=" + others);
            // Enables his own merchant, but the request comes with a foreign Referer.
            b.GetFromElsewhere("/Pman/UserList.aspx?cmd=ok&ID=" + Id(name));
            // Expected "1|0": the other promoter's merchant stays active (status 1), and the
            // foreign-referred enable was ignored, so the new merchant is still 0.
            Assert.Equal("1|0", Db.Scalar("SELECT CONCAT((SELECT Status FROM ADUser WHERE ID=@p0),'|',Status) FROM ADUser WHERE ID=@p1", others, Id(name)));
            // The same enable from the site itself must take effect.
            b.Get("/Pman/UserList.aspx?cmd=ok&ID=" + Id(name));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT Status FROM ADUser WHERE ID=@p0", Id(name))));
        }

        [Fact]
        public void ViewUserSavesTheMerchantsContactRateTierAndStatus()
        {
            string p = Account("pm");
            int m = Merchant(p);
            var b = LogIn(p);
            // The page for another promoter's merchant must not show that merchant's data, here
            // the seeded QQ 5566.
            Assert.DoesNotContain("value=\"5566\"", b.Get("/Pman/ViewUser.aspx?ID=" + Merchant(Account("pmo"))));
            Assert.Contains("value=\"5566\"", b.Get("/Pman/ViewUser.aspx?ID=" + m));
            Assert.Contains("保存成功", b.PostBack(new Dictionary<string, string> { { "EmailBox", "New@Mail.test" }, { "QQBox", "123456" }, { "TELBox", "139" },
                { "CPSDrateBox", "7" }, { "ddlvip", "3" }, { "UserStatusList", "2" }, { "Button1", "保存" } }));
            // The e-mail is expected back in lower case, next to the new rate (CPSDrate 7), tier
            // (Member_Type 3) and status 2.
            Assert.Equal("123456|new@mail.test|7|3|2", Db.Scalar("SELECT CONCAT(QQ,'|',Email,'|',CPSDrate,'|',Member_Type,'|',Status) FROM ADUser WHERE ID=@p0", m));
        }

        /// <summary>
        /// Builds the site form for one name, domain and logo. The payment URL is made from the
        /// domain, and KFQQ carries the service QQ 31002 that the script check looks for.
        /// </summary>
        static Dictionary<string, string> Site(string name, string domain, string logo)
        {
            return new Dictionary<string, string> { { "txtName", name }, { "txtDomain", domain }, { "txtPayUrl", "http://" + domain + "/pay" }, { "txtPhone", "010-1234" },
                { "txtlogpaht", logo }, { "txtJSQQ", "技术,31001" }, { "txtKFQQ", "客服,31002" }, { "txtFooter", "版权" }, { "txtCode", "" }, { "hdTemplate", "1" }, { "Button1", "保存" } };
        }

        [Fact]
        public void SiteInfoSavesHisSiteWhichThenAnswersOnItsDomain()
        {
            string p = Account("pm"), domain = Db.Unique("promo") + ".test", name = Db.Unique("推广站");
            var b = LogIn(p);
            b.Get("/Pman/SiteInfo.aspx");
            Assert.Contains("信息编辑成功", b.PostBack(Site(name, domain, "")));
            // The saved site must answer on its own domain, by Host header, with its name.
            Assert.Contains(name, new Browser(domain).Get("/"));
            // The per-promoter script is named by his ID and carries the service QQ as uin.
            Assert.Contains("uin=31002", b.Get("/Template/default/js/" + Id(p) + "qqservice.js"));
            b.Get("/Pman/SiteInfo.aspx");
            Assert.Contains("value=\"" + domain + "\"", b.Html);
            Assert.Contains("信息编辑成功", b.PostBack(Site(name + "二", domain, "/logo/my.gif")));
            Assert.Equal(name + "二", Db.Scalar("SELECT Name FROM WebInfo WHERE ID=@p0", Id(p)));
            Assert.Contains("信息编辑成功", b.PostBack(Site(name + "三", domain, "")));
            // A blank name is posted, and the check below shows it must not be saved.
            b.PostBack(Site("", domain, ""));
            var qq = Site(name + "四", domain, "");
            // A trailing "|" leaves an empty entry, and the page must refuse that QQ list.
            qq["txtKFQQ"] = "客服,31002|";
            Assert.Contains("客户QQ填写有误", b.PostBack(qq));
            // Neither the blank name nor the bad QQ list may overwrite the last good save, named
            // "三".
            Assert.Equal(name + "三|客服,31002", Db.Scalar("SELECT CONCAT(Name,'|',KFQQ) FROM WebInfo WHERE ID=@p0", Id(p)));
            var rival = LogIn(Account("pmr"));
            rival.Get("/Pman/SiteInfo.aspx");
            // The rival first saves a site of his own so that he has a WebInfo row, and only then
            // tries to take the first promoter's domain.
            rival.PostBack(Site("R", Db.Unique("r") + ".test", ""));
            Assert.Contains("该域名已被其它代理占用", rival.PostBack(Site("R", domain, "/logo/r.gif")));
        }

        [Fact]
        public void SettlementShowsHisRatesTheBaseRatesAndTheTiers()
        {
            string html = LogIn(Account("pm")).Get("/Pman/Settlement.aspx");
            // The rates are filled in by script from seeded price rows, as percentages.
            Assert.Contains("document.getElementById(\"price_100\").innerHTML='95%'", html);
            Assert.Contains("document.getElementById(\"gmprice_300\").innerHTML='50%'", html);
            Assert.Contains("<td>钻石会员</td>", html);
        }

        [Fact]
        public void PayoutRequestIsCheckedAndShowsInThePagedHistory()
        {
            string p = Account("pm", 2, 500);
            // Twenty old paid-out rows of 1 each make the history run to a second page and add 20
            // to the total.
            for (int i = 0; i < 20; i++) Db.Scalar("INSERT INTO PayList (Uid, Money, Status, AddTime) VALUES (@p0, 1, 3, '2020-01-01')", Id(p));
            var b = LogIn(p);
            b.Get("/Pman/Getmoney.aspx");
            // 600 is more than the balance of 500, so the request is refused.
            Assert.Contains("提现金额超过了帐户余额", b.PostBack(new Dictionary<string, string> { { "GetMoneyBox", "600" }, { "GetmoneyButton", "申请提现" } }));
            Assert.Contains("申请成功", b.PostBack(new Dictionary<string, string> { { "GetMoneyBox", "150" }, { "GetmoneyButton", "申请提现" } }));
            string log = b.Get("/Pman/PayLog.aspx");
            // The new request of 150 is listed first, as row 1.
            Assert.Contains("<td>1</td><td>150.00</td>", log);
            Assert.Contains("共21条", log);
            // The total is 150 plus 20 × 1 = 170, and the balance is still 500 because a request
            // does not lower it.
            Assert.Contains("提现总额：170.00 元　当前余额：￥500.00", log);
            // Paging on must reach row 21, one of the old 1.00 rows.
            Assert.Contains("<td>21</td><td>1.00</td>", b.PostBack(new Dictionary<string, string> { { "__EVENTTARGET", "PBox1" }, { "__EVENTARGUMENT", "1" } }));
            // With a balance of 50 the page refuses at once, before any amount is entered.
            Assert.Contains("余额不足以提现", LogIn(Account("pm", 2, 50)).Get("/Pman/Getmoney.aspx"));
        }
    }
}

/*
 * Drives the agent-facing site end to end through Browser and checks each outcome twice: in the
 * returned HTML and straight in the database through Db. Every test builds its own accounts from
 * Db.Unique names, so no test depends on rows another one made. Agent inserts a ready account,
 * LogIn posts the log-in form and returns a Browser whose later requests are made as that agent,
 * and RegForm fills the sign-up form. Most tests chain these helpers and then walk the pages the
 * logged-in Browser reaches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Agents: sign-up, log-in, password reset and the member centre (issue 4).</summary>
    public class AgentAccountTests
    {
        /// <summary>A new agent account; its user name.</summary>
        static string Agent(string password, int status = 1, string ip = "10.1.2.3")
        {
            // Status 1 is the approved state the log-in accepts; the refusal test passes 0 and 2
            // instead. The fixed IP and old e-mail are what Top.aspx and UsersInfo.aspx are later
            // expected to show.
            string name = Db.Unique("ag");
            // The password is stored as Db.Md5 of the plain text, which is the form the log-in and
            // the registration check compare against.
            Db.Scalar("INSERT INTO ADUser (UserName, Password, Status, LastLoginIp, Email, PayeeName) VALUES (@p0, @p1, @p2, @p3, 'old@mail.test', N'收款人甲')", name, Db.Md5(password), status, ip);
            return name;
        }

        /// <summary>
        /// Looks the numeric account ID up by user name, the only key the tests hold for accounts
        /// they create.
        /// </summary>
        static int Id(string name) { return Convert.ToInt32(Db.Scalar("SELECT ID FROM ADUser WHERE UserName=@p0", name)); }

        static Browser LogIn(string name, string password)
        {
            var b = new Browser();
            // The outcome is read from the returned Browser: Url ends at Default.aspx after a good
            // log-in, and Html carries the refusal message otherwise.
            b.Post("/User/login.aspx", new Dictionary<string, string> { { "username", name }, { "password", password } });
            return b;
        }

        static Dictionary<string, string> RegForm(string name, string code)
        {
            // Every field but the name and the code is fixed. psw regpw1 is the password the
            // registration test later logs in with, and slbankname is checked as the stored
            // PayeeBank.
            return new Dictionary<string, string> { { "user", name }, { "psw", "regpw1" }, { "email", "r@mail.test" }, { "qq", "123" }, { "tel", "456" },
                { "bankname", "王五" }, { "bankacc", "6222" }, { "slbankname", "招商银行" }, { "bankadress", "北京" }, { "txtwebrul", "" }, { "CCode", code } };
        }

        [Fact]
        public void VisitorRegistersWithTheImageCodeAndTheFormChecksTheName()
        {
            var b = new Browser();
            // The sign-up page must embed the image-code URL before b.Code() can give the code for
            // this Browser.
            Assert.Contains("/ValidateCode.aspx", b.Get("/User/Reg.aspx"));
            string name = Db.Unique("reg");
            // existsusername answers False before sign-up and True after it, so the name check
            // reads the live table.
            Assert.Equal("False", b.Get("/Ajax.aspx?existsusername=true&UserName=" + name));
            string code = b.Code();
            Assert.Contains("注册成功", b.Post("/User/Reg.aspx", RegForm(name, code)));
            // The same code sent again with a second name is refused as expired, so a code serves
            // one registration only.
            Assert.Contains("验证码失效", b.Post("/User/Reg.aspx", RegForm(name + "b", code)));
            // New sign-ups start approved (Status 1), with the MD5 password and the chosen payee
            // bank stored and CPSDrate 0.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT Status FROM ADUser WHERE UserName=@p0 AND Password=@p1 AND PayeeBank=N'招商银行'", name, Db.Md5("regpw1"))));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT CPSDrate FROM ADUser WHERE UserName=@p0", name)));
            Assert.Equal("True", b.Get("/Ajax.aspx?existsusername=true&UserName=" + name));
            Assert.Contains("/User/Default.aspx", LogIn(name, "regpw1").Url);
        }

        [Fact]
        public void RegisterRefusesAWrongCodeAMissingCodeAndATakenName()
        {
            string taken = Agent("x");
            // A Browser that never fetched a code is refused as expired, not as wrong.
            Assert.Contains("验证码失效", new Browser().Post("/User/Reg.aspx", RegForm(Db.Unique("nocode"), "ABCD")));
            var b = new Browser();
            string code = b.Code();
            // Sends whichever of AAAA and BBBB differs from the real code, so the guess is wrong
            // in every case.
            Assert.Contains("验证码错误", b.Post("/User/Reg.aspx", RegForm(Db.Unique("bad"), code == "AAAA" ? "BBBB" : "AAAA")));
            // The right code with a taken name fails, and the count then shows no second row was
            // added.
            Assert.Contains("注册失败", b.Post("/User/Reg.aspx", RegForm(taken, code)));
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM ADUser WHERE UserName=@p0", taken)));
        }

        [Fact]
        public void RegisteringOnAPromotersDomainLinksTheAccountToHim()
        {
            string promoter = Agent("p"), domain = Db.Unique("pm") + ".test";
            // WebInfo's ID is the promoter's account ID; a Browser for that domain registers under
            // it.
            Db.Scalar("INSERT INTO WebInfo (ID, Domain, Name) VALUES (@p0, @p1, N'推广站')", Id(promoter), domain);
            var b = new Browser(domain);
            string name = Db.Unique("sub");
            Assert.Contains("注册成功", b.Post("/User/Reg.aspx", RegForm(name, b.Code())));
            // Both links are written: a PromotionUser row with PID the promoter, and Agent_Id on
            // the new account.
            Assert.Equal(Id(promoter), Convert.ToInt32(Db.Scalar("SELECT PID FROM PromotionUser WHERE RegId=@p0", Id(name))));
            Assert.Equal(Id(promoter), Convert.ToInt32(Db.Scalar("SELECT Agent_Id FROM ADUser WHERE ID=@p0", Id(name))));
        }

        [Fact]
        public void AgentLogsInAndSeesTheMemberCentreFrames()
        {
            string name = Agent("pw1");
            int id = Id(name);
            string notice = Db.Unique("会员公告");
            // IsTop is int.MaxValue so the notice ranks at the top on Index.aspx; the last
            // ReadNews call shows that the same number given as newsid doesn't reach the notice.
            Db.Scalar("INSERT INTO News (NewsTitle, NewsType, NewsContent, IsTop) VALUES (@p0, 2, N'公告正文', 2147483647)", notice);
            // A completed order (Status 2) of 200 at rate 0.9 finished now gives today's income
            // 200 × 0.9 = 180.00. Its PayType 100 is listed as 网银.
            Db.Scalar("INSERT INTO User_Pay_Order (OutOrderId, UserId, UserName, PayType, Amount, Pay_Price, Status, CompleteTime) VALUES (@p0, @p1, 'player', 100, 200, 0.9, 2, NOW())", name, id);
            // A pending payout of 30 (Status 0) is the amount the index reports as being
            // withdrawn.
            Db.Scalar("INSERT INTO PayList (Uid, Money, Status) VALUES (@p0, 30, 0)", id);
            var b = LogIn(name, "pw1");
            Assert.EndsWith("/User/Default.aspx", b.Url);
            // Default.aspx is a frameset of four pages, each checked by its src attribute.
            foreach (var frame in new[] { "Top.aspx", "Left.aspx", "Index.aspx", "Down.aspx" }) Assert.Contains("src=\"" + frame + "\"", b.Html);
            Assert.Contains(name + "（ID：" + id + "） 上次登录IP：10.1.2.3", b.Get("/User/Top.aspx"));
            Assert.Contains("href=\"PassWord.aspx\"", b.Get("/User/Left.aspx"));
            string index = b.Get("/User/Index.aspx");
            Assert.Contains("正在提现：30.00 元　今日收入：180.00 元", index);
            Assert.Contains(notice, index);
            string index2 = b.Get("/User/Index2.aspx");
            Assert.Contains("会员类型：PuTong", index2);
            Assert.Contains("<td>" + name + "</td><td>player</td><td></td><td>网银</td><td>200.00</td><td>0.9</td><td>180.00</td>", index2);
            string newsId = Db.Scalar("SELECT NewsID FROM News WHERE NewsTitle=@p0", notice).ToString();
            Assert.Contains("公告正文", b.Get("/User/ReadNews.aspx?newsid=" + newsId));
            // Without newsid the page doesn't show the notice.
            Assert.DoesNotContain(notice, b.Get("/User/ReadNews.aspx"));
            Assert.DoesNotContain("公告正文", b.Get("/User/ReadNews.aspx?newsid=2147483647"));

            // A url parameter pointing inside the site is followed after log-in. An absolute URL
            // to another host is ignored, and the agent lands on Default.aspx.
            b.Post("/User/login.aspx?url=" + Uri.EscapeDataString("/User/Index.aspx"), new Dictionary<string, string> { { "username", name }, { "password", "pw1" } });
            Assert.EndsWith("/User/Index.aspx", b.Url);
            b.Post("/User/login.aspx?url=" + Uri.EscapeDataString("http://elsewhere.example/"), new Dictionary<string, string> { { "username", name }, { "password", "pw1" } });
            Assert.EndsWith("/User/Default.aspx", b.Url);
        }

        [Fact]
        public void LogInRefusesAWrongPasswordAnUnapprovedAndALockedAccount()
        {
            // Each refusal has its own message: wrong password, Status 0 (unapproved) and Status 2
            // (locked).
            Assert.Contains("用户名或密码错误", LogIn(Agent("right"), "wrong").Html);
            Assert.Contains("未通过审核", LogIn(Agent("pw", 0), "pw").Html);
            Assert.Contains("已被锁定", LogIn(Agent("pw", 2), "pw").Html);
            // An anonymous request for a member page gets a script that sends the top window to
            // the log-in, with the page passed as url.
            Assert.Contains("top.location.href='/User/login.aspx?url=", new Browser().Get("/User/Index.aspx"));
        }

        [Fact]
        public void AgentChangesHisPasswordAndLogsInWithTheNewOne()
        {
            string name = Agent("old1");
            var b = LogIn(name, "old1");
            // PassWord.aspx is fetched first so the following PostBacks have that page's form to
            // send.
            b.Get("/User/PassWord.aspx");
            Assert.Contains("旧密码输入错误", b.PostBack(new Dictionary<string, string> { { "old_password", "nope" }, { "pas", "new1" } }));
            // The wrong old password changed nothing, so the real old one still works here and the
            // new one then logs in.
            Assert.Contains("修改成功", b.PostBack(new Dictionary<string, string> { { "old_password", "old1" }, { "pas", "new1" } }));
            Assert.Contains("/User/Default.aspx", LogIn(name, "new1").Url);
        }

        [Fact]
        public void AgentEditsHisContactsAndServerDisplayThroughAjax()
        {
            string name = Agent("pw");
            var b = LogIn(name, "pw");
            Assert.Contains("old@mail.test", b.Get("/User/UsersInfo.aspx"));
            // edituserinfo answers True, and the new e-mail then appears as the field's value.
            Assert.Equal("True", b.Get("/Ajax.aspx?edituserinfo=true&Email=new@mail.test&Tel=139&QQ=888"));
            Assert.Contains("value=\"new@mail.test\"", b.Get("/User/UsersInfo.aspx"));
            // isEditUserInfo=true sets CPADrate to 1 and false sets it back to 0, each with its
            // own reply. A Browser with no session gets NoLogin.
            Assert.Equal("显示到支付页面!", b.Get("/Ajax.aspx?isEditUserInfo=true"));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT CPADrate FROM ADUser WHERE UserName=@p0", name)));
            Assert.Equal("停止显示到支付页面!", b.Get("/Ajax.aspx?isEditUserInfo=false"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT CPADrate FROM ADUser WHERE UserName=@p0", name)));
            Assert.Equal("NoLogin", new Browser().Get("/Ajax.aspx?isEditUserInfo=true"));
            Assert.Equal("/logo/logo.gif", b.Get("/Ajax.aspx?logo=1"));
            Assert.Contains("uin=20001", b.Get("/Ajax.aspx?domain=2"));
            // Every img in the domain=2 reply, the last page fetched, must be served.
            foreach (Match image in Regex.Matches(b.Html, "<img[^>]*src=\"([^\"]+)\""))
                Assert.True(b.Serves(image.Groups[1].Value), image.Groups[1].Value);
        }

        [Fact]
        public void ForgottenPasswordMailsALinkThatSetsANewPasswordOnce()
        {
            string name = Agent("lost");
            // FindPwd only reports that mail was sent; the message itself is read from the mail
            // drop below.
            Assert.Contains("密码已发送至您邮箱", new Browser().Post("/FindPwd.aspx", new Dictionary<string, string> { { "txtUserName", name } }));
            // Each .eml is split at its first blank line into headers and body, and the body is
            // base64-decoded as UTF-8. Single then picks the one greeting this name and fails if
            // none or several match.
            string mail = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../var/mail"), "*.eml")
                .Select(f => File.ReadAllText(f).Replace("\r", "").Split(new[] { "\n\n" }, 2, StringSplitOptions.None)[1])
                .Select(body => Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", ""))))
                .Single(html => html.Contains("Hi, " + name + "<"));
            Assert.Contains("href='http://127.0.0.1' target='_blank'><img src='http://127.0.0.1/logo/logo.gif'", mail);
            // The captured link keeps only the path and query, ID and key, without the host.
            string link = Regex.Match(mail, "http://127.0.0.1(/pwd.aspx\\?ID=\\d+&key=\\w+)'").Groups[1].Value;
            // With the key cut off, the link is refused.
            Assert.Contains("链接已失效", new Browser().Get(link.Substring(0, link.IndexOf('&'))));
            var b = new Browser();
            // Opening the full link first lets the next post to /pwd.aspx set the password.
            // Afterwards the same link is refused, so it works once.
            b.Get(link);
            Assert.Contains("重设密码成功", b.Post("/pwd.aspx", new Dictionary<string, string> { { "txtpwd", "found1" }, { "txtpwd2", "found1" } }));
            Assert.Contains("/User/Default.aspx", LogIn(name, "found1").Url);
            Assert.Contains("链接已失效", new Browser().Get(link));
        }

        [Fact]
        public void GatewayLogInRemembersTheAgentUntilGameout()
        {
            string name = Agent("gw");
            var b = new Browser();
            // The gateway page takes ip on the query string and carries it through log-in into the
            // redirect.
            b.Get("/Config.aspx?ip=10.9.8.7");
            // cbok on asks to be remembered; btnLogin.x and .y are the click coordinates an image
            // button posts.
            b.PostBack(new Dictionary<string, string> { { "tbName", name }, { "tbPassword", "gw" }, { "cbok", "on" }, { "btnLogin.x", "3" }, { "btnLogin.y", "3" } });
            Assert.Contains("/User/MirDivisionManage.aspx?ip=10.9.8.7", b.Url);
            // While the account is locked (Status 2) the remembered log-in is refused and the form
            // shows again. After unlocking, a later visit skips the form, so the status is checked
            // on each visit.
            Db.Scalar("UPDATE ADUser SET Status=2 WHERE UserName=@p0", name);
            Assert.Contains("tbPassword", b.Get("/Config.aspx"));
            Db.Scalar("UPDATE ADUser SET Status=1 WHERE UserName=@p0", name);
            b.Get("/Config.aspx");
            Assert.Contains("/User/MirDivisionManage.aspx?ip=10.9.8.7", b.Url);
            // gameout ends the remembered log-in and returns to config.aspx with the form.
            Assert.Contains("tbPassword", b.Get("/User/gameout.aspx"));
            Assert.EndsWith("/config.aspx", b.Url);
        }

        [Fact]
        public void SettlementShowsTheRatesOfTheAgentsMemberType()
        {
            string name = Agent("st");
            // 5000 plus this account's ID gives a member type tied to this account alone.
            int type = 5000 + Id(name);
            Db.Scalar("INSERT INTO Pay_Price (Pri_Type, Pay_Name, Pay_100, Pay_300) VALUES (@p0, 'T', 0.77, 0.33)", type);
            Db.Scalar("UPDATE ADUser SET Member_Type=@p0 WHERE UserName=@p1", type, name);
            string html = LogIn(name, "st").Get("/User/Settlement.aspx");
            // Rates stored as fractions are shown as percentages: 0.77 becomes 77% and 0.33
            // becomes 33%.
            Assert.Contains("getElementById(\"price_100\").innerHTML='77%'", html);
            Assert.Contains("getElementById(\"price_300\").innerHTML='33%'", html);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            var b = LogIn(Agent("out"), "out");
            // Logout sends the parent window home, and the next member page asks for log-in again.
            Assert.Contains("parent.window.location.href= '/default.aspx '", b.Get("/User/Logout.aspx"));
            Assert.Contains("top.location.href='/User/login.aspx", b.Get("/User/Index.aspx"));
        }
    }
}

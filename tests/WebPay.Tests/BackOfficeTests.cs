using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>The back office /Manage/: log-in and frames, the licence guard, news, labels, site settings, templates, ads.</summary>
    public class BackOfficeTests
    {
        /// <summary>
        /// Pages reached without a logged-in admin answer with this script instead of an HTTP
        /// redirect, so tests look for the text. It sets top.location so the whole frameset goes to
        /// the login page, not just one frame.
        /// </summary>
        const string ToLogin = "top.location.href='/Manage/Login.aspx'";

        [Fact]
        public void SeededAdminSeesFramesAndMenuThenLogsOut()
        {
            var b = Browser.Admin();
            Assert.EndsWith("/Manage/Default.aspx", b.Url);
            Assert.Contains("src=\"Left.aspx\"", b.Html);
            Assert.Contains("管理员：admin", b.Get("/Manage/Top.aspx"));
            string menu = b.Get("/Manage/Left.aspx");
            // Each href must match exactly as spelt, odd names included, because the menu links
            // pages relative to /Manage/.
            foreach (var page in new[] { "Admins.aspx", "ChangePassWord.aspx", "Paykey.aspx", "SiteInfo.aspx", "SetCahce.aspx", "SheZhi.aspx",
                "News/Index.aspx", "News/List.aspx", "Single.aspx?action=List", "background_Template.aspx", "CreateTemplate.aspx",
                "Logoup.aspx", "Mir_Group.aspx", "Ads/List.aspx", "Ads/AddAd.aspx" })
                Assert.Contains("href=\"" + page + "\"", menu);
            b.Get("/Manage/Logout.aspx");
            Assert.EndsWith("/Manage/Login.aspx", b.Url);
            // After logout the same session no longer opens Default.aspx.
            Assert.Contains(ToLogin, b.Get("/Manage/Default.aspx"));
        }

        [Fact]
        public void LogInRefusesWrongPasswordAndDeletedAdminAndLevelsGateThePages()
        {
            var b = Browser.Admin("admin", "wrong");
            Assert.Contains("用户名或密码错误", b.Html);
            // A refused log-in must not leave a session behind, so Top.aspx still sends to the
            // login page.
            Assert.Contains(ToLogin, b.Get("/Manage/Top.aspx"));

            // Rows as Admins.aspx writes them: a finance admin (level 1) and a deleted one (Status 1).
            string finance = Db.Unique("fin"), gone = Db.Unique("gone");
            // Passwords are stored as Db.Md5 of the plain text, the form Browser.Admin logs in
            // with. Level 1 may log in; Status 1 must be refused with the same message as a wrong
            // password.
            Db.Scalar("INSERT INTO Admin (UserName, Password, Level, Status, RelName) VALUES (@p0, @p1, 1, 0, ''), (@p2, @p1, 0, 1, '')", finance, Db.Md5("pw1"), gone);
            b = Browser.Admin(finance, "pw1");
            Assert.Contains("管理员：" + finance, b.Get("/Manage/Top.aspx"));
            // Levels gate single pages: a level-1 admin gets Top.aspx but is sent to log in from
            // the news list.
            Assert.Contains(ToLogin, b.Get("/Manage/News/List.aspx"));
            Assert.Contains("用户名或密码错误", Browser.Admin(gone, "pw1").Html);
        }

        [Fact]
        public void GuardedPagesShowTheExpiryAlertAndPaykeyRefusesMadeUpCodes()
        {
            var b = Browser.Admin();
            // The site's licence counts as expired here, so each guarded page answers with the
            // expiry alert instead of its content.
            foreach (var page in new[] { "Admins.aspx", "ChangePassWord.aspx", "background_Template.aspx", "Edit_Template.aspx?file=1/index.html", "Logoup.aspx" })
                Assert.Contains("alert('该网站授权已到期！')", b.Get("/Manage/" + page));
            b.Get("/Manage/Paykey.aspx");
            // This code has the shape of a real one: base64 "host,date" text, a dot, then a base64
            // 128-byte block. Refusing it shows the check goes past the format.
            string foreign = Convert.ToBase64String(Encoding.UTF8.GetBytes("127.0.0.1,2099-01-01")) + "." + Convert.ToBase64String(new byte[128]);
            foreach (var code in new[] { "made-up-code", foreign })
            {
                b.PostBack(new Dictionary<string, string> { { "txtkey", code }, { "btnkey", "提交" } });
                Assert.Contains("授权码不正确", b.Html);
            }
            // Refused codes leave the licence state as it was.
            Assert.Contains("alert('该网站授权已到期！')", b.Get("/Manage/Admins.aspx"));
        }

        [Fact]
        public void NewsItemIsWrittenEditedListedAndPutInRss()
        {
            var b = Browser.Admin();
            // The news form sits in a master page, so posted field names carry the
            // ContentPlaceHolder1 naming prefix. Without it the page would not see the values.
            const string P = "ctl00$ContentPlaceHolder1$";
            string title = Db.Unique("News");
            b.Get("/Manage/News/Index.aspx");
            // The apostrophe and tags in the body test that content is saved exactly as posted.
            b.PostBack(new Dictionary<string, string> { { P + "ddl_type", "4" }, { P + "tb_title", title }, { P + "HtmlEdit1$content", "<p>body's</p>" }, { P + "bt_sub", "保存" } });
            Assert.Contains("操作成功", b.Html);
            var id = Db.Scalar("SELECT NewsID FROM News WHERE NewsTitle=@p0 AND NewsType=4", title);
            Assert.Equal("<p>body's</p>", Db.Scalar("SELECT NewsContent FROM News WHERE NewsID=@p0", id));
            Assert.Contains(title, b.Get("/Manage/News/List.aspx"));
            // List.aspx is not in the master page, so its fields are posted without the prefix.
            Assert.Contains("ID=" + id + "\">修改", b.PostBack(new Dictionary<string, string> { { "ddl_type", "4" }, { "Button1", "查看" } }));
            Assert.Contains("newsid=" + id + "\">" + title + "</a>", b.Get("/News_List.aspx?ID=4"));
            // Carriage returns are stripped so the check holds with either line ending between
            // <title> and <link>.
            Assert.Contains("<title>" + title + "</title>\n <link>/ReadNews.aspx?newsid=" + id + "</link>", b.Get("/rss/rss_4.xml").Replace("\r", ""));

            b.Get("/Manage/News/Index.aspx?cmd=edit&ID=" + id);
            Assert.Contains("value=\"" + title + "\"", b.Html);
            b.PostBack(new Dictionary<string, string> { { P + "tb_title", title + "e" }, { P + "bt_sub", "保存" } });
            Assert.Equal(title + "e", Db.Scalar("SELECT NewsTitle FROM News WHERE NewsID=@p0", id));
            // The stored text already holds an entity. The edit page must show it unchanged in the
            // textarea; encoding it once more would give "&amp;amp;lt;".
            Db.Scalar("UPDATE News SET NewsContent='a &amp;lt; b' WHERE NewsID=@p0", id);
            Assert.Contains("a &amp;lt; b</textarea>", b.Get("/Manage/News/Index.aspx?cmd=edit&ID=" + id));
        }

        [Fact]
        public void NewsListDeletesAnItemAndPostsThePayoutNotice()
        {
            string title = Db.Unique("Del");
            Db.Scalar("INSERT INTO News (NewsTitle, NewsType, NewsContent) VALUES (@p0, 6, 'x')", title);
            var id = Db.Scalar("SELECT NewsID FROM News WHERE NewsTitle=@p0", title);
            var b = Browser.Admin();
            // A delete through GetFromElsewhere must leave the row; only the same URL through Get
            // deletes it.
            b.GetFromElsewhere("/Manage/News/List.aspx?cmd=del&ID=" + id);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM News WHERE NewsID=@p0", id));
            Assert.DoesNotContain(title, b.Get("/Manage/News/List.aspx?cmd=del&ID=" + id));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM News WHERE NewsID=@p0", id));

            // The title uses month and day without padding, e.g. "3月7日提现已出款请商户查收". Counting first
            // lets the test pass when a notice was already posted today, because each press adds
            // one row.
            string notice = DateTime.Now.Month + "月" + DateTime.Now.Day + "日提现已出款请商户查收";
            long before = (long)Db.Scalar("SELECT COUNT(*) FROM News WHERE NewsType=5 AND NewsTitle=@p0", notice);
            b.Get("/Manage/News/List.aspx");
            b.PostBack(new Dictionary<string, string> { { "Button2", "发布今日提现已出款通知" } });
            Assert.Equal(before + 1, Db.Scalar("SELECT COUNT(*) FROM News WHERE NewsType=5 AND NewsTitle=@p0", notice));
        }

        [Fact]
        public void LabelIsAddedAndAnEditedLabelFillsThePublicPage()
        {
            var b = Browser.Admin();
            string title = Db.Unique("lbl");
            b.Get("/Manage/Single.aspx?action=Add");
            b.PostBack(new Dictionary<string, string> { { "txtTitle", title }, { "txtInfo", "i" }, { "txtSort", "9" }, { "HtmlEdit1$content", "<b>new</b>" }, { "bt_sub", "添加" } });
            // The page answers with the placeholder built from the title: title "lbl1" gives
            // "{$eylbl1$}".
            Assert.Contains("{$ey" + title + "$}", b.Html);
            Assert.Equal("<b>new</b>", Db.Scalar("SELECT content FROM TempLabel WHERE title=@p0", title));

            // MIN(ID) picks one row if several labels are titled 'about'. The old content is
            // restored in finally so the public page keeps its text for other tests.
            var id = Db.Scalar("SELECT MIN(ID) FROM TempLabel WHERE title='about'");
            var old = Db.Scalar("SELECT content FROM TempLabel WHERE ID=@p0", id);
            string text = Db.Unique("about-");
            try
            {
                b.Get("/Manage/Single.aspx?action=Edit&id=" + id);
                b.PostBack(new Dictionary<string, string> { { "HtmlEdit1$content", text }, { "BtnUpdate", "修改" } });
                // A new Browser has no session, so the public page is seen as a visitor, right
                // after the edit.
                Assert.Contains(text, new Browser().Get("/dranelia/Default.aspx"));
            }
            finally
            {
                Db.Scalar("UPDATE TempLabel SET content=@p0 WHERE ID=@p1", old, id);
            }
        }

        [Fact]
        public void SiteNameChangeShowsOnTheHomePage()
        {
            var b = Browser.Admin();
            string name = Db.Unique("游戏充值平台");
            try
            {
                b.Get("/Manage/SiteInfo.aspx");
                b.PostBack(new Dictionary<string, string> { { "txtName", name }, { "Button1", "保存" } });
                Assert.Contains("value=\"" + name + "\"", b.Html);
                Assert.Contains(name, new Browser().Get("/Default.aspx"));
                // The saved settings also feed this script, which must still define theAds[1].
                Assert.Contains("theAds[1]=", b.Get("/Template/default/js/1qqservice.js"));
                b.Get("/Manage/SiteInfo.aspx");
                b.PostBack(new Dictionary<string, string> { { "txtName", "" }, { "Button1", "保存" } });
                b.PostBack(new Dictionary<string, string> { { "txtName", "x" }, { "txtJSQQ", "技术支持,10001|技术小王" }, { "Button1", "保存" } });
                Assert.Contains("技术QQ填写有误", b.Html);
                // Neither bad post changed the row. The empty name is refused, and "技术小王" lacks
                // its ",number", so even the valid name "x" is not written. JSQQ entries are
                // "label,number" joined by "|".
                Assert.Equal(name + "|技术支持,10001|技术小王,10002", Db.Scalar("SELECT CONCAT(Name, '|', JSQQ) FROM WebInfo WHERE ID=1"));
            }
            finally
            {
                // Restore the seeded name and QQ list so other tests see the usual home page.
                Db.Scalar("UPDATE WebInfo SET Name='游戏充值平台', JSQQ='技术支持,10001|技术小王,10002' WHERE ID=1");
            }
        }

        [Fact]
        public void TemplateZipIsDownloadedAndUnpacked()
        {
            var b = Browser.Admin();
            b.Get("/Manage/CreateTemplate.aspx");
            // The server fetches the zip itself over HTTP, so the URL is absolute via
            // Browser.Root. The progress script reaches setPgb(100) only when the unpack
            // completes.
            b.PostBack(new Dictionary<string, string> { { "txtUrl", Browser.Root + "/soft/template_demo.zip" }, { "btnDownload", "下载并解压" } });
            Assert.Contains("setPgb(100)", b.Html);
            Assert.Contains("demo template", b.Get("/Template/demo/index.html"));
            Assert.True(b.Serves("/Style/loading.gif"));
        }

        [Fact]
        public void CacheIsCountedAndCleared()
        {
            var b = Browser.Admin();
            b.Get("/Default.aspx");
            b.Get("/Manage/SetCahce.aspx");
            Assert.DoesNotContain("<span id=\"CacheCountLabel\">0</span>", b.Html);
            b.PostBack(new Dictionary<string, string> { { "Button1", "清除缓存" } });
            Assert.Contains("<span id=\"CacheCountLabel\">0</span>", b.Html);
        }

        [Fact]
        public void MirGroupPageListsEveryAgentsGroups()
        {
            string name = Db.Unique("grp");
            // The group belongs to an arbitrary Uid, not the admin, so the page must list every
            // agent's groups.
            Db.Scalar("INSERT INTO Mir_Group (G_Name, Uid, G_WebName) VALUES (@p0, 424242, 'w')", name);
            var id = Db.Scalar("SELECT G_ID FROM Mir_Group WHERE G_Name=@p0", name);
            string html = Browser.Admin().Get("/Manage/Mir_Group.aspx");
            Assert.Contains("<td>" + name + "</td>", html);
            Assert.Contains("http://127.0.0.1:8080/?gid=" + id, html);
        }

        [Fact]
        public void AdIsAddedWithItsPicture()
        {
            var b = Browser.Admin();
            string name = Db.Unique("ad");
            byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
            b.Get("/Manage/Ads/AddAd.aspx");
            b.PostBackFile(new Dictionary<string, string> { { "AdsNameBox", name }, { "DescriptionBox", "d" }, { "HrefBox", "http://ad.example/" }, { "Button2", "添加" } }, "postfile", "pic.gif", gif);
            Assert.EndsWith("/Manage/Ads/List.aspx", b.Url);
            Assert.Contains("<td>" + name + "</td>", b.Html);
            var id = Db.Scalar("SELECT ID FROM Ads WHERE Title=@p0", name);
            // The picture is stored under the ad's own ID, and its row records the size 1×1.
            Assert.Equal("/images/ads/" + id + ".gif", Db.Scalar("SELECT AdsPicPath FROM AdsPic WHERE PicId=@p0 AND SizeX=1 AND SizeY=1", id));
            Assert.StartsWith("GIF89a", b.Get("/images/ads/" + id + ".gif"));
            Assert.True(b.Serves("/images/s1.gif"));
        }

        [Fact]
        public void AdIsEditedToggledAndDeleted()
        {
            string name = Db.Unique("ad");
            Db.Scalar("INSERT INTO Ads (Title, TargetType) VALUES (@p0, '')", name);
            var id = Db.Scalar("SELECT ID FROM Ads WHERE Title=@p0", name);
            var b = Browser.Admin();
            b.Get("/Manage/Ads/EditAds.aspx?AdsId=" + id);
            // An empty price is refused with 单价格式不正确, and the title change on the same post is not
            // saved either.
            b.PostBack(new Dictionary<string, string> { { "AdsNameBox", name + "x" }, { "PricesBox", "" }, { "Button2", "修改" } });
            Assert.Contains("单价格式不正确", b.Html);
            Assert.Equal(name, Db.Scalar("SELECT Title FROM Ads WHERE ID=@p0", id));
            // "3.5" is stored as 3.50, and TargetType is kept as posted.
            b.PostBack(new Dictionary<string, string> { { "AdsNameBox", name + "e" }, { "DescriptionBox", "d" }, { "PricesBox", "3.5" }, { "HrefBox", "http://x/" }, { "TargetType", "1,8" }, { "Button2", "修改" } });
            Assert.Contains("修改成功", b.Html);
            Assert.Equal(name + "e|3.50|1,8", Db.Scalar("SELECT CONCAT(Title, '|', Price, '|', TargetType) FROM Ads WHERE ID=@p0", id));

            // Each GET with cmd=status moves the status: 1 after the first, 2 after the second.
            b.Get("/Manage/Ads/List.aspx?ID=" + id + "&cmd=status");
            Assert.Equal(1, Db.Scalar("SELECT AdsStatus FROM Ads WHERE ID=@p0", id));
            // This postback still carries cmd=status in its URL but must not move the status.
            b.PostBack(new Dictionary<string, string> { { "Button1", "搜索" } });
            Assert.Equal(1, Db.Scalar("SELECT AdsStatus FROM Ads WHERE ID=@p0", id));
            b.Get("/Manage/Ads/List.aspx?ID=" + id + "&cmd=status");
            Assert.Equal(2, Db.Scalar("SELECT AdsStatus FROM Ads WHERE ID=@p0", id));
            // Same rule as news: the delete only happens through Get.
            b.GetFromElsewhere("/Manage/Ads/List.aspx?ID=" + id + "&cmd=del");
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Ads WHERE ID=@p0", id));
            b.Get("/Manage/Ads/List.aspx?ID=" + id + "&cmd=del");
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM Ads WHERE ID=@p0", id));
        }
    }
}

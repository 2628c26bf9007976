using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPay.Tests
{
    /// <summary>Agents' game servers ("divisions"), their groups and the gateway stand-in (127.0.0.1:9901, password gatewaypass).</summary>
    public class GameServerTests
    {
        /// <summary>
        /// The port and password the gateway accepts. Port 1 is used where a server has to show as
        /// offline.
        /// </summary>
        const string Port = "9901", Pwd = "gatewaypass";

        /// <summary>
        /// Returns the whole gateway log, or an empty string when the file is absent.
        /// </summary>
        static string GatewayLog()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../var/log/gateway.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>The gateway's last log line holding the text.</summary>
        static string LogLine(string text)
        {
            string log = GatewayLog();
            // LastIndexOf takes the newest occurrence, so an older line with the same text is
            // passed over.
            int at = log.LastIndexOf(text);
            // Fails with a readable message when the text was never logged.
            Assert.True(at >= 0, "the gateway log has no " + text);
            // The start is just past the preceding newline; LastIndexOf returns -1 on the first
            // line, so the start becomes 0. The end is the following newline, which is left out of
            // the result.
            int start = log.LastIndexOf('\n', at) + 1, end = log.IndexOf('\n', at);
            return log.Substring(start, end - start);
        }

        static int Group(int uid)
        {
            // The unique name lets the lookup by G_Name return this group's ID.
            string name = Db.Unique("组");
            Db.Scalar("INSERT INTO Mir_Group (G_Name, Uid) VALUES (@p0, @p1)", name, uid);
            return Convert.ToInt32(Db.Scalar("SELECT G_ID FROM Mir_Group WHERE G_Name=@p0", name));
        }

        static int Division(int uid, int gid, string type, string port, string name)
        {
            // G_ID is written as a string. Every seeded server gets MD_Pay '100,0,0,1', which the
            // edit page renders with pay type 100 checked and 101 unchecked.
            Db.Scalar("INSERT INTO Mirdivision (GM_ID, G_ID, MD_Name, MD_IP, MD_Port, MD_PassWord, MD_Type, MD_Pay, MD_Envir, MD_Bili) VALUES (@p0, @p1, @p2, '127.0.0.1', @p3, @p4, @p5, '100,0,0,1', 'D:\\Mirserver', 1)",
                uid, gid.ToString(), name, port, Pwd, type);
            return Convert.ToInt32(Db.Scalar("SELECT MD_Id FROM Mirdivision WHERE MD_Name=@p0", name));
        }

        static int Moyu(int uid)
        {
            // A moyu server in no group; its database settings and VIP tiers are added below.
            int sid = Division(uid, 0, "moyu", Port, Db.Unique("魔域"));
            // After the tier values, the Vip gateway line carries these settings in this order:
            // database name, money column, port, user, password and type.
            Db.Scalar("INSERT INTO mdsql (mdid, dbname, dbmoneyname, dbuser, dbport, dbpass, sqltype, gamevip) VALUES (@p0, 'mydb', 'money', 'root', '3306', 'pw', 'mysql', 1)", sid);
            // Two tiers, vipudta 1 and 2. For tier 2 the Vip line carries levela 21, voa 25, meina
            // 23, tga 24 and lya 22 in that order. The player test expects a paid total of 250 to
            // reach tier 2 and a total of 50 to reach none.
            Db.Scalar("INSERT INTO advip (woooid, vipa, vipudta, iiexjma, levela, lya, meina, tga, voa) VALUES (@p0, 1, 1, 100, 11, 12, 13, 14, 15), (@p0, 1, 2, 200, 21, 22, 23, 24, 25)", sid);
            return sid;
        }

        static string AddCq(Browser b, int gid, string dir, string key)
        {
            b.Get("/User/MirDivision_add.aspx");
            // bili100 5 with Ischeckok100 1 sets pay type 100's rate and enables it. txtkey is
            // sent to the gateway as the password, so a wrong key is refused there.
            return b.PostBack(new Dictionary<string, string> {
                { "ddlmgroup", gid.ToString() }, { "ddlgametype", "cq" }, { "txtgamename", Db.Unique("一区") }, { "txtgameip", "127.0.0.1" },
                { "txtgameduan", Port }, { "txtkey", key }, { "txtenvir", dir }, { "txtyb", "1" }, { "txtTime", "2024-01-01" },
                { "ddlNpcFlag", "yb" }, { "bili100", "5" }, { "Ischeckok100", "1" }, { "btnok", "提交" } });
        }

        [Fact]
        public void GroupsAreAddedEditedAndDeletedButNotWhileTheyHoldServers()
        {
            var b = Browser.Agent(out int uid);
            string name = Db.Unique("分组");
            b.Get("/User/Mir_GroupEdit.aspx");
            // The page after saving must list the new group's name.
            b.PostBack(new Dictionary<string, string> { { "txtG_Name", name }, { "txtG_WebName", "站" }, { "txtG_Url", "http://a" }, { "btnok", "保存" } });
            Assert.Contains(name, b.Html);
            int gid = Convert.ToInt32(Db.Scalar("SELECT G_ID FROM Mir_Group WHERE G_Name=@p0 AND Uid=@p1", name, uid));

            // Loading with gid opens the same form for editing, and saving renames the group.
            b.Get("/User/Mir_GroupEdit.aspx?gid=" + gid);
            b.PostBack(new Dictionary<string, string> { { "txtG_Name", name + "改" }, { "txtG_WebName", "站" }, { "txtG_Url", "http://a" }, { "btnok", "保存" } });
            Assert.Contains(name + "改", b.Html);

            var other = Browser.Agent(out int otherUid);
            // Another agent's edit page must not show the first agent's group.
            Assert.DoesNotContain(name, other.Get("/User/Mir_GroupEdit.aspx?gid=" + gid));
            other.Get("/User/Mir_GroupEdit.aspx");
            // The second agent loads a blank form, then aims at the first agent's gid. The save
            // and delete that follow must leave the group's owner and name unchanged.
            other.Url = Browser.Root + "/User/Mir_GroupEdit.aspx?gid=" + gid;
            other.PostBack(new Dictionary<string, string> { { "txtG_Name", "他组" }, { "txtG_WebName", "站" }, { "txtG_Url", "http://a" }, { "btnok", "保存" } });
            other.Get("/User/Mir_Group.aspx?action=del&gid=" + gid);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mir_Group WHERE G_ID=@p0 AND Uid=@p1 AND G_Name=@p2", gid, uid, name + "改"));

            // A server inside the group blocks deleting the group until the server is removed.
            int sid = Division(uid, gid, "cq", Port, Db.Unique("分区"));
            Assert.Contains("改组下面有分区不能删除", b.Get("/User/Mir_Group.aspx?action=del&gid=" + gid));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mir_Group WHERE G_ID=@p0", gid));
            Db.Scalar("DELETE FROM Mirdivision WHERE MD_Id=@p0", sid);
            // Even with the group empty, a delete through GetFromElsewhere leaves it; the plain
            // request below deletes it.
            b.GetFromElsewhere("/User/Mir_Group.aspx?action=del&gid=" + gid);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mir_Group WHERE G_ID=@p0", gid));
            Assert.DoesNotContain(name, b.Get("/User/Mir_Group.aspx?action=del&gid=" + gid));
        }

        [Fact]
        public void AddingACqServerPushesConfigToTheGatewayAndRefusesTheSameIpAndDirectory()
        {
            var b = Browser.Agent(out int uid);
            int gid = Group(uid);
            // A unique directory keeps the Config line and the duplicate check to this server.
            string dir = Db.Unique("D:\\Mir");
            Assert.Contains("添加分区成功", AddCq(b, gid, dir, Pwd));
            int sid = Convert.ToInt32(Db.Scalar("SELECT MD_Id FROM Mirdivision WHERE GM_ID=@p0", uid));
            // The Config line carries the directory, port, password, the txtyb value 1, the new
            // server's ID, type cq and the ddlNpcFlag value yb. 0 is the gateway's result.
            Assert.Contains("Config," + dir + "," + Port + "," + Pwd + ",1," + sid + ",cq,yb, => 0", GatewayLog());

            // A second add with the same IP and directory is refused, and no row is added.
            Assert.Contains("目录已经有分区", AddCq(b, gid, dir, Pwd));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE GM_ID=@p0", uid));
        }

        [Fact]
        public void AGatewayThatRefusesThePasswordGivesTheFailureMessage()
        {
            var b = Browser.Agent(out int uid);
            string dir = Db.Unique("D:\\Bad");
            // The gateway rejects wrongpass, so the add reports failure.
            Assert.Contains("添加分区失败，检查防火墙或网关是否开启", AddCq(b, Group(uid), dir, "wrongpass"));
            // Each backslash of the directory is doubled so the regex matches it literally. The
            // line must end with the gateway's -1.
            Assert.Matches(" Config," + dir.Replace("\\", "\\\\") + "," + Port + ",wrongpass,.* => -1$", LogLine(dir));
        }

        [Fact]
        public void ServerListShowsOnlineStateSavesTheOrderAndBulkDeletes()
        {
            var b = Browser.Agent(out int uid);
            int gid = Group(uid);
            // up answers on 9901 and down on port 1, so they show as online and offline; au is a
            // type this list leaves out.
            int up = Division(uid, gid, "cq", Port, Db.Unique("在线区"));
            int down = Division(uid, gid, "cs", "1", Db.Unique("离线区"));
            int au = Division(uid, gid, "au", Port, Db.Unique("劲舞区"));

            b.Get("/User/MirDivisionManage.aspx");
            // Posting the group dropdown's change event filters the list to this group.
            b.PostBack(new Dictionary<string, string> { { "__EVENTTARGET", "ddlmgroup" }, { "ddlmgroup", gid.ToString() } });
            Assert.Matches("<td>" + up + "</td>.*\\n<td>在线</td>", b.Html);
            Assert.Matches("<td>" + down + "</td>.*\\n<td>离线</td>", b.Html);
            Assert.DoesNotContain("<td>" + au + "</td>", b.Html);

            // Sort fields are named txt plus the server ID, and both posted values are saved.
            b.PostBack(new Dictionary<string, string> { { "ddlmgroup", gid.ToString() }, { "txt" + up, "5" }, { "txt" + down, "6" }, { "btnsort", "保存排序" } });
            Assert.Contains("服务器修改排序已成功", b.Html);
            Assert.Equal(5, Db.Scalar("SELECT MD_Sort FROM Mirdivision WHERE MD_Id=@p0", up));
            // With the filter set back to all groups, saving still updates up's order, here to 7.
            b.PostBack(new Dictionary<string, string> { { "ddlmgroup", "0" }, { "txt" + up, "7" }, { "btnsort", "保存排序" } });
            Assert.Equal(7, Db.Scalar("SELECT MD_Sort FROM Mirdivision WHERE MD_Id=@p0", up));

            // A server with owner 0 is added to the checked IDs. The bulk delete removes up and
            // down but keeps it, leaving this agent with only au.
            int foreign = Division(0, 0, "cq", Port, Db.Unique("他区"));
            b.Get("/User/MirDivisionManage.aspx");
            b.PostBack(new Dictionary<string, string> { { "ddlmgroup", "0" }, { "ischecked", up + "," + down + "," + foreign }, { "Button1", "删除所选" } });
            Assert.Contains("批量删除成功", b.Html);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE GM_ID=@p0", uid));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", foreign));
        }

        [Fact]
        public void ACqServerIsEditedReloadedAndDeleted()
        {
            var b = Browser.Agent(out int uid);
            int gid = Group(uid);
            int sid = Division(uid, gid, "cq", Port, Db.Unique("编辑区"));
            string name = Db.Unique("新名");
            b.Get("/User/MirDivision_Edit.aspx?action=edit&sid=" + sid);
            // MD_Pay '100,0,0,1' enables type 100 but not 101, so the page script checks only the
            // first box.
            Assert.Contains("getElementsByName(\"Ischeckok100\")[0].checked=true;", b.Html);
            Assert.Contains("getElementsByName(\"Ischeckok101\")[0].checked=false;", b.Html);
            b.PostBack(new Dictionary<string, string> { { "txtgamename", name }, { "btnok", "提交" } });
            Assert.Contains("修改分区成功", b.Html);
            Assert.Equal(name, Db.Scalar("SELECT MD_Name FROM Mirdivision WHERE MD_Id=@p0", sid));
            // A double quote stored in the rate must come out escaped inside the script's string.
            Db.Scalar("UPDATE Mirdivision SET MD_Pay='100,0,5\",1' WHERE MD_Id=@p0", sid);
            Assert.Contains("getElementById(\"bili100\").value=\"5\\\"\";", b.Get("/User/MirDivision_Edit.aspx?action=edit&sid=" + sid));

            // The reload action pushes this server's Config line to the gateway again.
            Assert.Contains("加载脚本成功", b.Get("/User/MirDivision_Edit.aspx?action=jiazai&sid=" + sid));
            Assert.Contains("Config,D:\\Mirserver," + Port + "," + Pwd + ",1," + sid + ",cq,", GatewayLog());

            // A delete through GetFromElsewhere leaves the server; the plain request deletes it.
            b.GetFromElsewhere("/User/MirDivision_Edit.aspx?action=del&sid=" + sid);
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", sid));
            Assert.Contains("删除分区成功", b.Get("/User/MirDivision_Edit.aspx?action=del&sid=" + sid));
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", sid));
        }

        [Fact]
        public void EachGamePageAddsListsAndReloadsItsOwnType()
        {
            var b = Browser.Agent(out int uid);
            // Per game type: the add page, the list page, the reload action's name and the text
            // the reload must return.
            var pages = new[] {
                new[] { "AuAdd.aspx", "aulist.aspx", "jiance", "加载成功" },
                new[] { "Mir3Add.aspx", "mir3list.aspx", "jiazai", "连接成功" },
                new[] { "ZxAdd.aspx", "zxlist.aspx", "jiazai", "连接成功" },
                new[] { "MoyuAdd.aspx", "moyulist.aspx", "jiazai", "重新加载npc成功" } };
            var names = new List<string>();
            foreach (var p in pages)
            {
                // Unique server and database names; the database name later finds this server's
                // line in the gateway log.
                string name = Db.Unique("区"), db = Db.Unique("db");
                names.Add(name);
                b.Get("/User/game/" + p[0]);
                // The rate contains a double quote and only pay type 101 is enabled, so the edit
                // page's escaping and box states can be checked.
                b.PostBack(new Dictionary<string, string> { { "txtgamename", name }, { "txtgameip", "127.0.0.1" }, { "txtgameduan", Port },
                    { "txtkey", Pwd }, { "txtyb", "10" }, { "txtdbname", db }, { "bili100", "1\"2" }, { "Ischeckok101", "1" }, { "btnok", "提交" } });
                Assert.DoesNotContain("失败", b.Html);
                string list = b.Get("/User/game/" + p[1]);
                Assert.Contains(name, list);
                // Each list shows only its own type, so no server added for an earlier type may
                // appear.
                foreach (string other in names) if (other != name) Assert.DoesNotContain(other, list);

                int sid = Convert.ToInt32(Db.Scalar("SELECT MD_Id FROM Mirdivision WHERE MD_Name=@p0", name));
                Assert.Contains(p[3], b.Get("/User/game/" + p[0] + "?action=" + p[2] + "&sid=" + sid));
                // The reload must log a Config line with the password, separated by a comma or a
                // pipe depending on the type, ending in the gateway's 0.
                Assert.Matches(" Config[,|]" + Pwd + "[,|].* => 0$", LogLine(db));

                // After the server is moved into a group owned by account 0, its edit page must
                // still show the stored rate 1"2 escaped and only box 101 checked.
                Db.Scalar("UPDATE Mirdivision SET G_ID=@p0 WHERE MD_Id=@p1", Group(0).ToString(), sid);
                string edit = b.Get("/User/game/" + p[0] + "?action=edit&sid=" + sid);
                Assert.Contains("getElementById(\"bili100\").value=\"1\\\"2\";", edit);
                Assert.Contains("getElementsByName(\"Ischeckok100\")[0].checked=false;", edit);
                Assert.Contains("getElementsByName(\"Ischeckok101\")[0].checked=true;", edit);
                // The GetFromElsewhere delete leaves the row, and the plain one removes it.
                b.GetFromElsewhere("/User/game/" + p[0] + "?action=del&sid=" + sid);
                Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", sid));
                Assert.Contains("删除成功", b.Get("/User/game/" + p[0] + "?action=del&sid=" + sid));
                Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", sid));
            }
            // A zx server with no owner must survive a bulk delete from the zx list.
            int foreign = Division(0, 0, "zx", Port, Db.Unique("他区"));
            b.Get("/User/game/zxlist.aspx");
            b.PostBack(new Dictionary<string, string> { { "ischecked", foreign.ToString() }, { "Button1", "删除所选" } });
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM Mirdivision WHERE MD_Id=@p0", foreign));
            // The database settings page for sid 1 must render its txtdbname field.
            Assert.Contains("txtdbname", b.Get("/User/game/Mirsql_add.aspx?action=edit&sid=1"));
        }

        [Fact]
        public void SendVipGrantsATierToAPlayerThroughTheGateway()
        {
            var b = Browser.Agent(out int uid);
            int sid = Moyu(uid);
            string player = Db.Unique("player");
            b.Get("/User/game/SendVip.aspx?sid=" + sid);
            b.PostBack(new Dictionary<string, string> { { "ddlvip", "2" }, { "TxtUser", player }, { "BtnSend", "发放" } });
            Assert.Contains("VIP2领取成功", b.Html);
            // The Vip line carries the password, game type, IP, player, tier 2 and its five advip
            // values, then the mdsql settings. 0 is the gateway's result.
            Assert.Contains("Vip|" + Pwd + "|moyu|127.0.0.1," + player + ",2,21,25,23,24,22|mydb,money|3306|root|pw|mysql|| => 0", GatewayLog());
            // A comma in the name is rejected as an illegal character, and nothing containing it
            // reaches the gateway.
            b.PostBack(new Dictionary<string, string> { { "ddlvip", "2" }, { "TxtUser", player + ",x" }, { "BtnSend", "发放" } });
            Assert.Contains("非法字符", b.Html);
            Assert.DoesNotContain(player + ",x", GatewayLog());
        }

        [Fact]
        public void APlayerSeesHisPaidTotalAndTierAndClaimsIt()
        {
            // A server with no owner; the VIP pages are used without logging in.
            int sid = Moyu(0);
            string player = Db.Unique("payer");
            // The paid orders of 150 and 100 sum to 250; the order of 900 in status 1 is not
            // counted.
            Db.Scalar("INSERT INTO User_Pay_Order (MD_ID, UserName, Amount, Status, CompleteTime) VALUES (@p0, @p1, 150, 2, NOW()), (@p0, @p1, 100, 2, NOW()), (@p0, @p1, 900, 1, NOW())", sid, player);
            var b = new Browser();
            b.Get("/vip/Default.aspx?sid=" + sid);
            b.PostBack(new Dictionary<string, string> { { "txtusername", player }, { "Button1", "查询" } });
            // Label3 shows tier 2 and Label5 shows the 250.00 total.
            Assert.Contains("<span id=\"Label3\">2</span>", b.Html);
            Assert.Contains("<span id=\"Label5\">250.00</span>", b.Html);
            b.PostBack(new Dictionary<string, string> { { "Button1", "领取VIP" } });
            Assert.Contains("VIP2领取成功", b.Html);
            Assert.Contains("Vip|" + Pwd + "|moyu|127.0.0.1," + player + ",2,", GatewayLog());
            // A second claim of the same tier is refused, and the Single check confirms the
            // gateway saw only one grant.
            Assert.Contains("VIP2已经领取过", b.PostBack(new Dictionary<string, string> { { "Button1", "领取VIP" } }));
            Assert.Single(Regex.Matches(GatewayLog(), Regex.Escape("," + player + ",2,")));

            // poor has paid 50, below any tier. odd has paid 150 but has a name containing markup
            // and a comma.
            string poor = Db.Unique("poor"), odd = Db.Unique("odd") + "<i>,9";
            Db.Scalar("INSERT INTO User_Pay_Order (MD_ID, UserName, Amount, Status, CompleteTime) VALUES (@p0, @p1, 50, 2, NOW()), (@p0, @p2, 150, 2, NOW())", sid, poor, odd);
            b.Get("/vip/myvip.aspx?sid=" + sid + "&username=" + poor);
            b.PostBack(new Dictionary<string, string> { { "Button1", "领取VIP" } });
            // The name taken from the query string is shown HTML-encoded in Label1.
            Assert.Contains("<span id=\"Label1\">" + odd.Replace("<", "&lt;").Replace(">", "&gt;") + "</span>", b.Get("/vip/myvip.aspx?sid=" + sid + "&username=" + Uri.EscapeDataString(odd)));
            b.PostBack(new Dictionary<string, string> { { "Button1", "领取VIP" } });
            // Neither poor's claim nor odd's claim may reach the gateway.
            Assert.DoesNotContain("," + poor + ",", GatewayLog());
            Assert.DoesNotContain(odd, GatewayLog());

            // A name with no orders gets the nothing-spent message.
            Assert.Contains("您还没有消费", b.Get("/vip/myvip.aspx?sid=" + sid + "&username=" + Db.Unique("nobody")));
        }
    }
}

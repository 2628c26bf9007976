/*
 * Dashboard for a signed-in promoter, rebuilt on every request because Page_Load has no postback
 * check. It reads the user's balance, points and member type, then counts send errors on the
 * user's zones and the users they promoted. It takes the site domain and name from the request
 * host and sums completed orders of promoted users for yesterday and today. BindNews then fills
 * Repeater1 with the newest notices, and BindData fills Repeater2 with today's payment rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;
using OKXR.Payment;

namespace WebPay.Pman
{
    public class PmanIndex : UserBasePage
    {
        protected string usermoney;//玩家数据中心数据
        protected string timoney;//玩家数据中心数据
        protected string daymoney;//玩家数据中心数据
        protected string jifen;//玩家数据中心数据
        protected string username;//玩家数据中心数据
        protected string membertype;//会员类型
        protected string sendcount;//发送次数
        protected decimal todayCount;//今天新增
        protected decimal YesterdayCount;//昨天新增
        protected int PmanUserCount;//统计玩家
        //推广址
        protected string domainname;
        protected string domain;
        protected Repeater Repeater1;
        protected Repeater Repeater2;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserInfo user = UserFactory.GetUserInfoById(UserId);//用户


            usermoney = user.Money.ToString("f2");   //充值余额
            timoney = PayFactory.Getpayingmoney(UserId).ToString("f2");//经过网关但未返还积分
            daymoney = PayFactory.GetPayDayMoney(UserId).ToString("f2");//返还积分
            jifen = user.Integral.ToString();
            username = user.PayeeName;//游戏登陆帐号
            Pay_PriceFactory pricelist = new Pay_PriceFactory();
            // Finds the price plan whose Pri_Type equals the user's Member_Type and takes Pay_Name
            // from the first row; with no matching row, Rows[0] throws.
            DataTable typelist = pricelist.GetList("Pri_Type =" + user.Member_Type).Tables[0];
            membertype = typelist.Rows[0]["Pay_Name"].ToString();//会员类型


            // Counts SendErr rows for this GM_ID that join to a Mirdivision zone, so error rows
            // whose MD_ID has no zone are not counted.
            string s = "select count(*) from SendErr inner join Mirdivision on SendErr.MD_ID = Mirdivision.MD_Id where SendErr.GM_ID = " + UserId + "";
            sendcount = Database.ExecuteScalar(CommandType.Text, s).ToString();
            string sql = "select count(*) from PromotionUser where PID=" + UserId + "";
            // count(*) always returns a number, zero when the user promoted nobody, so int.Parse
            // on its text succeeds.
            PmanUserCount = int.Parse(Database.ExecuteScalar(CommandType.Text, sql).ToString());

            // Site settings are looked up by the request's host name, so each host gets its own
            // Domain and Name for the promotion address.
            WebInfo webinfo = WebInfoFactory.GetWebInfoBystring(OKXRRequest.GetHost());
            domain = webinfo.Domain;
            domainname = webinfo.Name;

            #region 统计昨日和本日的新增用户和玩家充值
            //昨天
            string limityes = @"select SUM(Amount) from User_Pay_Order where UserId in(select RegId from PromotionUser where PID=" + UserId + ") and Status=2 and CompleteTime>'" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00.00' and CompleteTime<'" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 23:59:59.00'";
            // The query sums Amount over Status 2 orders placed by users whose PromotionUser PID
            // is this user and completed strictly between yesterday 00:00:00 and 23:59:59.
            object objTemp = OKXR.Common.Database.ExecuteScalar(CommandType.Text, limityes);
            // SUM over no rows returns DBNull, whose ToString is empty. A day without matching
            // orders therefore shows 0 instead of failing in Convert.ToDecimal.
            YesterdayCount = objTemp.ToString() == "" ? 0 : Convert.ToDecimal(objTemp.ToString());
            //今日
            string limit = @"select SUM(Amount) from User_Pay_Order where UserId in(select RegId from PromotionUser where PID=" + UserId + ") and Status=2 and CompleteTime>'" + DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00.00' and CompleteTime<'" + DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59.00'";
            // Same sum and empty handling as above, for today's date.
            objTemp = OKXR.Common.Database.ExecuteScalar(CommandType.Text, limit);
            todayCount = objTemp.ToString() == "" ? 0 : Convert.ToDecimal(objTemp.ToString());
            #endregion

            //显示公告新闻
            BindNews();

            BindData();

        }
        private void BindData()
        {
            double chumoney = 0;
            int totalCount = 0;
            double chargemoney = 0;
            double backmoney = 0;
            int searchtype = 0;
            int serviceid = 0;
            //开始/结束时间
            DateTime stime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            // stime is today at midnight and etime is the next midnight, so a visit on day D
            // covers D 00:00 up to D+1 00:00. The round trip through a date string drops the time
            // of day.
            DateTime etime = Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
            // Fetches this promoter's payment rows between stime and etime, with count and money
            // totals returned through the out parameters.
            DataTable dt = PromotionUserFactory.Get_Pro_PayList(serviceid, this.UserId, searchtype, 0, 0, 10, stime, etime, 2, out totalCount, out chumoney, out chargemoney, out backmoney);
            dt.Columns.Add("payname");
            int index = 1;
            dt.Columns.Add("gmmoney");
            foreach (DataRow r in dt.Rows)
            {
                // PayType 300 gets its own SMS label. Other codes show their
                // PayMentFactory.PayType name, and Enum.GetName gives null for a code the enum
                // lacks. The cast requires PayType to be stored as int.
                if ((int)r["PayType"] == 300)
                    r["payname"] = "短信";
                else
                    r["payname"] = Enum.GetName(typeof(PayMentFactory.PayType), (int)r["PayType"]);
                r["Amount"] = Convert.ToDouble(r["Amount"].ToString()).ToString("f2");
                r["Pay_Price"] = Convert.ToDouble(r["Pay_Price"].ToString());
                // gmmoney is Amount times Pay_Price, formatted to two decimals; Amount 100 with
                // Pay_Price 0.85 gives 85.00. Amount is read back from the two-decimal text
                // written two lines above.
                r["gmmoney"] = (Convert.ToDouble(r["Amount"].ToString()) * Convert.ToDouble(r["Pay_Price"].ToString())).ToString("f2");
                index++;
            }
            this.Repeater2.DataSource = dt.DefaultView;
            this.Repeater2.DataBind();
        }
        /// <summary>
        /// 绑定公告新闻
        /// </summary>
        private void BindNews()
        {
            // Takes the four newest notices of news type 2, with pinned ones (istop) first and
            // then by descending newsid.
            string sql = string.Format("SELECT TOP 4 newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", 2);
            DataTable news = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            foreach (DataRow da in news.Rows)
            {
                // Titles flagged isred = 1 are shortened with Utils.CutString and wrapped in a red
                // span. Others are only shortened, and the resulting markup goes straight into the
                // repeater.
                if (da["isred"].ToString() == "1")
                    da["newstitle"] = "<span style=\"color:Red;\">" + Utils.CutString(da["newstitle"].ToString(), 0, 25) + "</span>";
                else
                    da["newstitle"] = Utils.CutString(da["newstitle"].ToString(), 0, 25);
            }
            this.Repeater1.DataSource = news.DefaultView;
            this.Repeater1.DataBind();
        }
    }
}

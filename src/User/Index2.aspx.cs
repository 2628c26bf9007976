/*
 * User dashboard. Page_Load loads the user's record into preformatted string fields for the
 * markup: balance, two PayFactory amounts, points, payee name and member type name. It also counts
 * the user's SendErr rows that join a Mirdivision row. BindNews then fills Repeater1 with the
 * latest news of type 2, and BindData fills Repeater2 with today's orders.
 */
namespace WebPay.User
{
    using AdUnion.Web;
    using OKXR.Common;
    using OKXR.Payment;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Index2 : UserBasePage
    {
        protected Repeater Repeater1;
        protected Repeater Repeater2;
        /// <summary>
        /// These fields are shown as text; money values are formatted with "f2", giving two
        /// decimals.
        /// </summary>
        protected string daymoney;
        protected string jifen;
        protected string membertype;
        protected string sendcount;
        protected string timoney;
        protected string usermoney;
        protected string username;

        private void BindData()
        {
            double totalAmount = 0.0;
            int recordCount = 0;
            double totalPaid = 0.0;
            double totalIncome = 0.0;
            int payType = 0;
            int mdId = 0;
            string userName = string.Empty;
            // Formatting to yyyy-MM-dd and parsing back drops the time, so the window runs from
            // midnight today to midnight tomorrow. At 15:30 on any day, start is 00:00 that day
            // and end is 00:00 the next day.
            DateTime startTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            DateTime endTime = DateTime.Now.AddDays(1.0);
            endTime = Convert.ToDateTime(endTime.ToString("yyyy-MM-dd"));
            DataTable table = OrderFactory.GetList(base.UserId, payType, 0, mdId, userName, 0, 20, startTime, endTime, 2, ref recordCount, ref totalAmount, ref totalPaid, ref totalIncome);
            table.Columns.Add("payname");
            table.Columns.Add("gmmoney");
            foreach (DataRow row in table.Rows)
            {
                // PayType 300 gets its own SMS label. Other values use the PayType enum name,
                // which is null for values outside the enum.
                if ((int)row["PayType"] == 300)
                {
                    row["payname"] = "短信";
                }
                else
                {
                    row["payname"] = Enum.GetName(typeof(PayMentFactory.PayType), (int)row["PayType"]);
                }
                // Amount is rewritten as two-decimal text and parsed again for gmmoney. For
                // example, Amount 10 and Pay_Price 0.85 give gmmoney "8.50".
                row["Amount"] = Convert.ToDouble(row["Amount"].ToString()).ToString("f2");
                row["Pay_Price"] = Convert.ToDouble(row["Pay_Price"].ToString());
                row["gmmoney"] = (Convert.ToDouble(row["Amount"].ToString()) * Convert.ToDouble(row["Pay_Price"].ToString())).ToString("f2");
            }
            this.Repeater2.DataSource = table.DefaultView;
            this.Repeater2.DataBind();
        }

        private void BindNews()
        {
            // Pinned items (istop) come first, then the highest newsid, and only four rows are
            // taken.
            string cmdText = string.Format("SELECT TOP 4 newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", 2);
            DataTable table = Database.ExecuteDataset(CommandType.Text, cmdText).Tables[0];
            foreach (DataRow row in table.Rows)
            {
                // Titles are cut with CutString(…, 0, 25) in both branches; isred "1" also wraps
                // the title in a red span.
                if (row["isred"].ToString() == "1")
                {
                    row["newstitle"] = "<span style=\"color:Red;\">" + Utils.CutString(row["newstitle"].ToString(), 0, 25) + "</span>";
                }
                else
                {
                    row["newstitle"] = Utils.CutString(row["newstitle"].ToString(), 0, 25);
                }
            }
            this.Repeater1.DataSource = table.DefaultView;
            this.Repeater1.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UserInfo userInfoById = UserFactory.GetUserInfoById(base.UserId);
            this.usermoney = userInfoById.Money.ToString("f2");
            this.timoney = PayFactory.Getpayingmoney(base.UserId).ToString("f2");
            this.daymoney = PayFactory.GetPayDayMoney(base.UserId).ToString("f2");
            this.jifen = userInfoById.Integral.ToString();
            this.username = userInfoById.PayeeName;
            this.membertype = Enum.GetName(typeof(MemberType), userInfoById.Member_Type);
            string cmdText = "select count(*) from SendErr inner join Mirdivision on SendErr.MD_ID = Mirdivision.MD_Id where SendErr.GM_ID = " + base.UserId;
            this.sendcount = Database.ExecuteScalar(CommandType.Text, cmdText).ToString();
            this.BindNews();
            this.BindData();
        }
    }
}

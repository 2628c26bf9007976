/*
 * Shows the logged-in user's payout history with their balance, one pager-driven page of 20
 * PayList rows, and a net total over all their payouts. GetPayloglist runs two queries. One
 * fetches every row of the user to count and sum them, and one uses ROW_NUMBER to fetch only the
 * current page. Each page row gets a net amount and a status name from PayStatus.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
namespace WebPay.Pman
{
    public class PayLog : AdUnion.Web.PUserBasepage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;
        /// <summary>
        /// This is the running sum of net amounts over all of the user's payouts. It is added up in
        /// GetPayloglist and starts at 0 for each new page instance.
        /// </summary>
        public decimal allmoney;
        /// <summary>
        /// This is read when the page object is created, and ToString throws if the MixPayMoney
        /// setting is missing.
        /// </summary>
        public string minmoney = System.Web.Configuration.WebConfigurationManager.AppSettings["MixPayMoney"].ToString();
        protected string mymoney = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindRep();
            }
        }

        private void BindRep()
        {
            PBox1.Clear();
            int total;
            GetPayloglist(PBox1.CurrentPage, 20, out total);
            PBox1.Total = total;

        }
        private void GetPayloglist(int page, int pagesize, out int total)
        {
            UserInfo userinfo = UserFactory.GetUserInfoById(this.UserId);
            mymoney = userinfo.Money.ToString("c2");
            string allsql = "SELECT * FROM [PayList] WHERE [Uid] = " + this.UserId + " ORDER BY ID DESC";
            // Rows are numbered newest first and the page index starts at 0, so page 2 with size
            // 20 selects rows 41 to 60.
            string sql = "select * from (select *,ROW_NUMBER() OVER(ORDER BY ID DESC) as RW from [paylist] where [Uid]=" + this.UserId + ")TG where TG.RW between " + (page * pagesize + 1) + " and " + (page * pagesize + pagesize) + "";
            int totalallnum = 0;
            DataTable dtn = OKXR.Common.Database.ExecuteDataset(CommandType.Text, allsql).Tables[0];
            DataTable dt = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dtn != null)
            {
                totalallnum = dtn.Rows.Count;
            }
            dt.Columns.Add("paymoney");
            dt.Columns.Add("StatusName");
            foreach (DataRow row in dt.Rows)
            {
                // Net amount is Money minus Tax minus Charges, so 100 - 5 - 2 gives 93.
                row["paymoney"] = decimal.Parse(row["Money"].ToString()) - decimal.Parse(row["Tax"].ToString()) - decimal.Parse(row["Charges"].ToString());
                row["StatusName"] = Enum.GetName(typeof(PayStatus), (int)row["Status"]);
            }
            foreach (DataRow therow in dtn.Rows)
            {
                decimal paymoney = decimal.Parse(therow["Money"].ToString()) - decimal.Parse(therow["Tax"].ToString()) - decimal.Parse(therow["Charges"].ToString());
                allmoney += paymoney;
            }

            Repeater1.DataSource = dt;
            Repeater1.DataBind();
            // The total is the count of every payout row of the user, which the pager uses to size
            // its page list.
            total = totalallnum;
        }



        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindRep();
        }
    }
}

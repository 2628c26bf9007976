/*
 * Fills the user home page for the signed-in user: balance, two pay amounts, integral points and a
 * count of related send-error records. It then binds the latest news items. The values are kept as
 * strings in protected fields that the page markup writes out.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using AdUnion.Web;
using OKXR.Common;

namespace WebPay.User
{
    public class Index : AdUnion.Web.UserBasePage
    {
		protected string sendcount;
		protected string usermoney;
		protected string daymoney;
		protected string timoney;
		protected string jifen;
		protected Repeater Repeater1;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserInfo user = UserFactory.GetUserInfoById(UserId);
				// "f2" gives two decimals, so 12.5 becomes "12.50".
				usermoney = user.Money.ToString("f2");
				
				timoney = PayFactory.Getpayingmoney(UserId).ToString("f2");
				daymoney = PayFactory.GetPayDayMoney(UserId).ToString("f2");
				
				jifen = user.Integral.ToString();

			// Counts SendErr rows for this user's GM_ID that have a matching Mirdivision record.
			string sendsql = "select count(*) from SendErr inner join Mirdivision on SendErr.MD_ID = Mirdivision.MD_Id where SendErr.GM_ID = " + UserId;

			 sendcount = Database.ExecuteScalar(CommandType.Text, sendsql).ToString()
			
			;
            BindNews();
        }
        private void BindNews()
        {
            // Only news type 2 is read: the top 9, pinned items first, then newest by id.
            string sql = string.Format("SELECT TOP 9 newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", 2);

            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            foreach (DataRow item in dt.Rows)
            {
                // Titles are cut by Utils.CutString from position 0 with length 25. Items flagged
                // isred "1" are also wrapped in a red span.
                if (item["isred"].ToString() == "1")
                {
                    item["newstitle"] = "<span style=\"color:Red;\">" + Utils.CutString(item["newstitle"].ToString(), 0, 25) + "</span>";
                }
                else
                {
                    item["newstitle"] = Utils.CutString(item["newstitle"].ToString(), 0, 25);
                }
            }
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();
        }
    }
}

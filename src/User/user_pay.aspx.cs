/*
 * Lists the signed-in user's PayList records twenty per page, each with a net amount and status
 * name, and exposes the balance and the sum of all net amounts. GetPayloglist runs two queries.
 * One reads every record to count them and sum the net amounts into allmoney. The other uses
 * ROW_NUMBER to fetch only the current page. BindRep hands the count to the pager, and the pager
 * event rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using System.Web.Configuration;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.User
{
    public partial class PayLog : UserBasePage
    {
        public decimal allmoney = 0;
        /// <summary>
        /// Read from the MixPayMoney app setting, and null when that key is missing.
        /// </summary>
        public string minmoney = WebConfigurationManager.AppSettings["MixPayMoney"];
        protected string mymoney = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindRep();
            }
        }

        private void BindRep()
        {
            PBox1.Clear();
            int total = 0;
            GetPayloglist(PBox1.CurrentPage,20,out total);
            PBox1.Total = total;

            
        }
        private void GetPayloglist(int page,int pagesize,out int total)
        {
            UserInfo muser = AdUnion.Web.UserFactory.GetUserInfoById(this.UserId);
            // c2 formats the balance as currency with two decimals in the current culture.
            mymoney = muser.Money.ToString("c2");
            string query = "SELECT * FROM [PayList] WHERE [Uid] = " + this.UserId+" ORDER BY ID DESC";
            // Pages count from 0, so page 2 with size 20 selects rows 41 to 60.
            string pageQuery = "select * from (select *,ROW_NUMBER() OVER(ORDER BY ID DESC) as RW from [paylist] where [Uid]="+this.UserId+")TG where TG.RW between "+(page*pagesize+1)+" and "+(page*pagesize+pagesize)+"";
            int count = 0;
            DataTable datatable = Database.ExecuteDataset(CommandType.Text, query).Tables[0];
            DataTable data = Database.ExecuteDataset(CommandType.Text, pageQuery).Tables[0];
            if (datatable != null)
            {
                count = datatable.Rows.Count;
            }
            data.Columns.Add("paymoney");
            data.Columns.Add("StatusName");

            foreach (DataRow dr in data.Rows)
            {
                // The net amount is Money minus Tax minus Charges; for example, 100 - 5 - 2 gives
                // 93.
                dr["paymoney"] = decimal.Parse(dr["Money"].ToString()) - decimal.Parse(dr["Tax"].ToString()) - decimal.Parse(dr["Charges"].ToString());
                
                dr["StatusName"] = Enum.GetName(typeof(PayStatus),(int)dr["Status"]);
            }
            foreach (DataRow dr in datatable.Rows)
            {
                decimal refmoney = decimal.Parse(dr["Money"].ToString()) - decimal.Parse(dr["Tax"].ToString()) - decimal.Parse(dr["Charges"].ToString());
                // This covers every record, not just the shown page. It starts at 0 on each
                // request because the page object is new.
                allmoney += refmoney;
            }
            this.Repeater1.DataSource = data;
            this.Repeater1.DataBind();
            // The pager receives the full record count from the unpaged query.
            total = count;
        }
        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindRep();
        }
    }
}

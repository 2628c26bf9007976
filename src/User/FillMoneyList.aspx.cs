/*
 * Paged list of orders for the logged-in user, filtered by division, payment type, user name and
 * date range, with a per-row agent amount and totals. Page_Load fills the filters once, sets both
 * dates to today and binds. The search button and the pager both rebind through BindData, which
 * reads the current filter values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AdUnion.Web;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.User
{
    public class FillMoneyList : AdUnion.Web.UserBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.DropDownList ddlMdlist;
        protected System.Web.UI.WebControls.DropDownList ddlpayType;
        protected System.Web.UI.WebControls.TextBox StimeBox;
        protected System.Web.UI.WebControls.TextBox EtimeBox;
        protected System.Web.UI.WebControls.DropDownList ddlorwhere;
        protected System.Web.UI.WebControls.TextBox txtorderid;
        protected System.Web.UI.WebControls.Button Button1;
        protected OKXR.Common.SpliterBox.PBox PBox1;
        protected System.Web.UI.WebControls.Repeater Repeater1;

        /// <summary>
        /// Display strings set after each bind from the totals GetList returns: TotalMoney from
        /// totalIncome and TotalMoney2 from totalPaid.
        /// </summary>
        protected string TotalMoney="0.00元";
        protected string TotalMoney2="0.00元";
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                StimeBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
                DataTable dt1=MirDivisionFactory.GetMDbyGmid(base.UserId);
                // Value 0 stands for every division; the remaining items are the divisions
                // MirDivisionFactory returns for this user.
                ddlMdlist.Items.Add(new System.Web.UI.WebControls.ListItem("全部分区","0"));
                foreach(System.Data.DataRow dr in dt1.Rows)
                {
                     ddlMdlist.Items.Add(new System.Web.UI.WebControls.ListItem(dr["MD_Name"].ToString(),dr["MD_Id"].ToString()));
                }
                // The list holds 0 as the unselected entry, one item for each PayType enum value
                // under its name, and a separate 300 entry that BindData also labels by hand.
                ddlpayType.Items.Add(new System.Web.UI.WebControls.ListItem("充值方式","0"));
                foreach(int type in Enum.GetValues(typeof(PayMentFactory.PayType)))
                {
                     ddlpayType.Items.Add(new System.Web.UI.WebControls.ListItem(Enum.GetName(typeof(PayMentFactory.PayType), type),type.ToString()));
                }
                ddlpayType.Items.Add(new System.Web.UI.WebControls.ListItem("短信","300"));
                BindData();
            }
        }
        private void BindData()
        {
            PBox1.Clear();
            double TotalAmount=0;
            int TotalRow=0;
            double totalPaid = 0;
            double totalIncome = 0;
            
            int payType = int.Parse(ddlpayType.SelectedValue);
            int mdid = int.Parse(ddlMdlist.SelectedValue);
            string username = string.Empty;
            if(txtusername.Text!="")
            {
                username=txtusername.Text;
            }
            DateTime stime,otime;
            // Both dates must parse; otherwise a message is shown and nothing is bound.
            if(!DateTime.TryParse(StimeBox.Text.Trim(),out stime)||!DateTime.TryParse(EtimeBox.Text.Trim(),out otime))
            {
                OKXR.Utils.MessageObject.Show("请输入正确的日期！");
                return;
            }
            // One day is added to the end date before querying, so equal start and end dates give
            // a one-day window.
            otime=otime.AddDays(1);
            // Fetches 20 rows for PBox1.CurrentPage. TotalRow, TotalAmount, totalPaid and
            // totalIncome come back by ref, and TotalRow sizes the pager.
            DataTable dt=OrderFactory.GetList(base.UserId,payType,0,mdid,username,PBox1.CurrentPage,20,stime,otime,2,ref TotalRow,ref TotalAmount,ref totalPaid,ref totalIncome);
            dt.Columns.Add("payname");
            PBox1.Total=TotalRow;
            dt.Columns.Add("gmmoney");    //代理商费用
            foreach(DataRow dr in dt.Rows)
            {
                // PayType 300 has no enum member, so it gets its label directly. Other values use
                // the enum name, which is null when no member matches.
                if((int)dr["PayType"]==300)
                {
                    dr["payname"]="短信";
                }
                else
                {
                    dr["payname"]=Enum.GetName(typeof(PayMentFactory.PayType),(int)dr["PayType"]);
                }
                // Amount is rewritten as a two-decimal string, and that string is read back for
                // the product below.
                dr["Amount"]=Convert.ToDouble(dr["Amount"].ToString()).ToString("f2");
                dr["Pay_Price"]=Convert.ToDouble(dr["Pay_Price"].ToString());
                // The agent amount is Amount times Pay_Price to two decimals: 120.00 at 0.9 gives
                // 108.00.
                dr["gmmoney"]=(Convert.ToDouble(dr["Amount"].ToString())*Convert.ToDouble(dr["Pay_Price"].ToString())).ToString("f2");
            }
            Repeater1.DataSource=dt.DefaultView;
            Repeater1.DataBind();
            this.TotalMoney=totalIncome.ToString("f2")+"元";
            this.TotalMoney2=totalPaid.ToString("f2")+"元";
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }
        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}

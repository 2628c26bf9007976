/*
 * Lists the signed-in promoter's money records over a date range. Each row gets three extra
 * columns from totals returned by a separate pay-list call. Both date boxes default to today on
 * first load, and Button1 rebinds with the edited range.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AdUnion.Web;
using System.Data;
using OKXR.Common;
namespace WebPay.Pman
{
	public class ListStaffpf : AdUnion.Web.PUserBasepage
	{
		protected HtmlForm form1;
		protected TextBox StimeBox;
		protected TextBox EtimeBox;
		protected Button Button1;
		protected Repeater Repeater1;

		protected void Page_Load(object sender, EventArgs e)
		{

			if (!IsPostBack)
			{
				StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
				EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");

				BindData();
			}
		}
		private void BindData()
		{
			double totalmoney = 0;
			int rowstotal = 0;
			double srmoney = 0;
			double tcomoney = 0;
			DateTime stime = DateTime.Parse(StimeBox.Text.Trim());
			// The end date moves forward one day so the whole end day is included. With start and
			// end both today, the range runs from today's midnight to the next midnight.
			// DateTime.Parse throws on unparseable text.
			DateTime etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
			// Only the out totals are used below.
			PromotionUserFactory.Get_Pro_PayList(0, this.UserId, 0, 0, 0, 1, stime, etime, 3, out rowstotal, out totalmoney, out srmoney, out tcomoney);


			DataTable dt = PromotionUserFactory.Get_Pro_MoneyList(this.UserId, stime, etime);
			dt.Columns.Add("koumoney");
            dt.Columns.Add("protimoney");
			dt.Columns.Add("koumoneyall");
			foreach (DataRow dr in dt.Rows)
			{
				// Every row gets the same tcomoney and totalmoney. protimoney adds the row's own
				// tmoney, so tcomoney 5 and tmoney 20 give "25".
				dr["koumoney"] = tcomoney.ToString();
                dr["protimoney"] = (tcomoney + double.Parse(dr["tmoney"].ToString())).ToString();
				dr["koumoneyall"] = totalmoney.ToString();
			}
			Repeater1.DataSource = dt.DefaultView;
			Repeater1.DataBind();

		}
		protected void Button1_Click(object sender, EventArgs e)
		{
			BindData();
		}
	}
}

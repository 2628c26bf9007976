/*
 * Shows the signed-in user's pay ranking for a date range through the User_Pay_top stored
 * procedure and binds the first result table to a repeater. Both dates default to today, and
 * Button1 rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.User
{
	public class UserPayTop : AdUnion.Web.UserBasePage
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
			DateTime Stime, Etime;
			// If either box fails to parse, a message is shown and the repeater is left as it was.
			if (!DateTime.TryParse(StimeBox.Text.Trim(), out Stime) || !DateTime.TryParse(EtimeBox.Text.Trim(), out Etime))
			{
				MessageObject.Show("请输入正确的日期！");
				return;
			}
			// Adding a day includes the whole end day, for example today to today covers all of
			// today.
			Etime = Etime.AddDays(1);
			
			// The dates travel as strings and are turned back into DateTime by the parameters in
			// GetList.
			DataTable dt = UserPayTop.GetList(Stime.ToString(), Etime.ToString(), this.UserId).Tables[0];

			this.Repeater1.DataSource = dt.DefaultView;
			this.Repeater1.DataBind();
		}
		protected void Button1_Click(object sender, EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Being static, GetList needs no page state, only the two time strings and the user id.
		/// </summary>
		public static DataSet GetList(string date, string endtime, int uid)
		{
			SqlParameter[] parameters = {
                    Database.MakeInParam("@USERID", SqlDbType.Int, 4,uid),
                    Database.MakeInParam("@beginTime", SqlDbType.DateTime, 4,date),
				    Database.MakeInParam("@EndTime", SqlDbType.DateTime, 4,endtime)
			};

			return Database.ExecuteDataset(CommandType.StoredProcedure, "User_Pay_top", parameters);
		}
	}
}

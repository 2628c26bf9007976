/*
 * Lets a game account claim a VIP tier on the server entry given by sid, based on the account's
 * total completed payments there. Each load reads username and sid and runs getstr. getstr sums
 * the account's Status 2 orders and picks the highest advip tier the sum reaches. It then fills
 * the fields and labels, or writes an alert. Button1_Click, which runs after that load on
 * postback, turns away repeat claims recorded in VipClaim. It then sends a pipe- and
 * comma-delimited message through TCPserver.SendConfig and records the claim only when the reply
 * is not "-1".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Common;
using OKXR.Utils;
using AdUnion.Web;

namespace WebPay.vip
{
    public class myvip : System.Web.UI.Page
    {
		protected string wkey;
		protected string prot;
		protected string ip;
		protected string woooid;
		protected string number;
		protected string vip;
		protected string wooolName;
		protected string levela;
		protected string meina;
		protected string Pricea;
		protected string lya;
		protected string voa;
		protected string tga;
		protected string ylka;
		protected string ylkb;
		protected double Price;
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected Label Label1;
		protected Label Label2;
		protected Label Label3;
		protected Label Label4;
		protected Label Label5;
		protected Button Button1;
		protected void Button1_Click(object sender, EventArgs e)
		{
			// sid is read the same way getstr reads it, so both work on the same server entry.
			int wwid = OKXRRequest.GetInt("sid", 0);

			// getstr set vip only when this account's paid total reaches a tier (else it has said why).
			if (this.vip == null)
			{
				return;
			}
			// "," and "|" part the message's fields, so a name holding them cannot be sent.
			if (this.number.IndexOfAny(new char[] { ',', '|' }) >= 0)
			{
				Response.Write("<script>alert('VIP领取失败,游戏账号含有非法字符！');window.history.back();</script>");
				return;
			}
			// The same parameters serve the duplicate check and the later insert. A claim is keyed
			// by server, account and tier, so a higher tier reached later can still be claimed.
			SqlParameter[] claim = {
					OKXR.Common.Database.MakeInParam("@woooid", SqlDbType.Int, 4, wwid),
					OKXR.Common.Database.MakeInParam("@username", SqlDbType.VarChar, 50, this.number),
					OKXR.Common.Database.MakeInParam("@vipudta", SqlDbType.VarChar, 10, this.vip)};
			if (Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "select count(*) from VipClaim where woooid=@woooid and username=@username and vipudta=@vipudta", claim)) > 0)
			{
				Response.Write("<script>alert('VIP" + this.vip + "已经领取过！');window.history.back();</script>");
				return;
			}

			mdsqlmodel msqlmodel = mdsqlmodelFactory.GetModel(wwid);


			MirDivisionInfo mirdhuodiv = MirDivisionFactory.GetMDbyid(wwid);

			//发送执行码 回写确认
			string vipconfig = string.Empty;


			// Message layout: "Vip|", then the entry password and type, then the IP and tier
			// values separated by commas. After that come the mdsqlmodel database settings. Each
			// section ends with "|".
			string friststr = "Vip|" + mirdhuodiv.MD_PassWord + "|" + mirdhuodiv.MD_Type + "|";


			string ipconfigmodel = friststr + mirdhuodiv.MD_IP + "," + this.number + "," + this.vip + "," + this.levela + "," + this.voa + "," + this.meina + "," + this.tga + "," + this.lya + "|";

			string sqlconfig = ipconfigmodel + msqlmodel.dbname + "," + msqlmodel.dbmoneyname + "|" + msqlmodel.dbport + "|" + msqlmodel.dbuser + "|" + msqlmodel.dbpass + "|" + msqlmodel.sqltype + "|" + msqlmodel.sqlquery + "|";


			// MD_Port goes through int.Parse and throws if it is not numeric. "-1" is the only
			// reply treated as failure.
			if (TCPserver.SendConfig(mirdhuodiv.MD_IP, int.Parse(mirdhuodiv.MD_Port), sqlconfig) == "-1")
			{
				Response.Write("<script>alert('VIP领取失败,请重新刷新页面！');window.history.back();</script>");
			}
			else
			{
				// The claim is recorded only after a successful send, so a failed send can be
				// tried again.
				Database.ExecuteNonQuery(CommandType.Text, "insert into VipClaim (woooid,username,vipudta) values (@woooid,@username,@vipudta)", claim);
				Response.Write("<script>alert('VIP" + this.vip + "领取成功！');window.history.back();</script>");
			}
		}
		private void getstr()
		{
			int wwid = OKXRRequest.GetInt("sid", 0);
			System.Text.StringBuilder strSql = new System.Text.StringBuilder();
			strSql.Append("select SUM(Amount) as umoney from User_Pay_Order");
			strSql.Append(" where username=@username and MD_ID=@MD_ID and Status=2");
			SqlParameter[] parameters = {
					OKXR.Common.Database.MakeInParam("@username ", SqlDbType.VarChar, 50,number),
					OKXR.Common.Database.MakeInParam("@MD_ID ", SqlDbType.Int, 4,wwid)};
			DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql.ToString(), parameters).Tables[0];

			// With no matching orders, SUM gives DBNull, which turns into "". TryParse then fails,
			// leaving umoneyd at 0, so the no-spending message is shown.
			string umoneystr = dt.Rows[0]["umoney"].ToString();
			double umoneyd = 0;
			double.TryParse(umoneystr, out umoneyd);
			if (umoneyd > 0)
			{
				Price = umoneyd;

				this.Label1.Text = HttpUtility.HtmlEncode(number);

				MirDivisionInfo huodivmodel = MirDivisionFactory.GetMDbyid(wwid);

				this.Label2.Text = huodivmodel.MD_Name;


				//判断这个区是否有VIP
				mdsqlmodel msqlmodel = mdsqlmodelFactory.GetModel(wwid);

				// Any gamevip other than 1 alerts and returns, leaving vip null, so Button1_Click
				// stops at its first check.
				if (msqlmodel.gamevip == 1)
				{
					// Only tiers with vipa=1 for this server and a threshold at or below the total
					// are read, highest threshold first, so row 0 is the best reachable. For
					// example, thresholds 100, 500 and 1000 with a total of 620 pick the 500 tier.
					string vipsql = "Select * From [advip] Where vipa=1 and woooid= @woooid and iiexjma<=@iiexjma order by iiexjma desc";
					SqlParameter[] partvip = {
					    OKXR.Common.Database.MakeInParam("@woooid ", SqlDbType.Int, 4,wwid),
					    OKXR.Common.Database.MakeInParam("@iiexjma ", SqlDbType.Int, 4,umoneyd)};
					DataTable dataViptable = Database.ExecuteDataset(CommandType.Text, vipsql, partvip).Tables[0];



					if (dataViptable.Rows.Count > 0)
					{
						this.vip = dataViptable.Rows[0]["vipudta"].ToString();
						this.levela = dataViptable.Rows[0]["levela"].ToString();
						this.lya = dataViptable.Rows[0]["lya"].ToString();
						this.meina = dataViptable.Rows[0]["meina"].ToString();
						this.tga = dataViptable.Rows[0]["tga"].ToString();
						this.voa = dataViptable.Rows[0]["voa"].ToString();
						this.Pricea = dataViptable.Rows[0]["iiexjma"].ToString();
					}
					else
					{
						// When no tier is reached, the labels below are still set, with vip and
						// Pricea left null.
						Response.Write("<script>alert('消费金额不足以领取vip！');window.history.back();</script>");
					}
				}
				else
				{
					Response.Write("<script>alert('没有开通在线领取VIP功能！');window.history.back();</script>");
					return;
				}

				this.Label3.Text = this.vip;
				this.Label4.Text = Pricea;
				// "0.00" shows the paid total with two decimals, so 620 becomes "620.00".
				this.Label5.Text = Price.ToString("0.00");
			}
			else
			{
				OKXR.Utils.MessageObject.Show("您还没有消费，请充值后再来！");
			}
		}



		/// <summary>
		/// This runs on every request, postbacks included, so Button1_Click sees the fields getstr
		/// set during the same request.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            // Request["username"] looks in the query string, then form, cookies and server
            // variables.
            number = Request["username"];
            woooid = Request["sid"];

            getstr();
        }
    }
}

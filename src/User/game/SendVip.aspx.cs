/*
 * Lets a user grant a VIP tier to a game account through one of their own MirDivision entries,
 * chosen by the sid query value. Page load checks that the entry belongs to the user. It then
 * fills the tier list from advip rows with vipa = 1 for that entry, or shows a message and
 * redirects when there are none. On send, the chosen tier's row supplies the level and item
 * fields. These are joined with the entry's password, type, IP and database settings into one
 * message split by | and commas, which TCPserver.SendConfig sends to the entry's IP and port.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
namespace WebPay.User.game
{
    public class SendVip : AdUnion.Web.UserBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtmdname;
        protected System.Web.UI.WebControls.DropDownList ddlvip;
        protected System.Web.UI.WebControls.TextBox TxtUser;
        protected System.Web.UI.WebControls.Button BtnSend;
        protected string levela;
        protected string lya;
        protected string meina;
        protected string vip;
        protected string tga;
        protected string voa;
        protected string Pricea;
        protected string number;
        protected double Price;
        protected string wooolName;
        protected string woooid;
        protected string wkey;
        protected string ip;
        protected string prot;
        protected string ylka;
        protected string ylkb;
        public static string b;
        public static string u;
        public static string e;
        public static string s;

        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                AdUnion.Web.MirDivisionInfo md = AdUnion.Web.MirDivisionFactory.GetMDbyid(OKXR.Common.OKXRRequest.GetInt("sid", 0));
                // Redirect(url) ends the response, so another user's entry is never shown.
                if (md.GM_ID != UserId) { Response.Redirect("MirDivisionManage.aspx"); }
                txtmdname.Text = md.MD_Name;
                string sqlstr = "Select * From advip Where vipa = 1 and woooid= @woooid";
                SqlParameter[] sqlparams = new SqlParameter[]{ OKXR.Common.Database.MakeInParam("@woooid", SqlDbType.Int, 4, OKXR.Common.OKXRRequest.GetInt("sid", 0))};
                DataTable DT = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sqlstr, sqlparams).Tables[0];
                if (DT.Rows.Count > 0)
                {
                    foreach (DataRow DR in DT.Rows)
                    {
                        ddlvip.Items.Add(new ListItem(DR["vipudta"].ToString(), DR["vipudta"].ToString()));
                    }
                }
                else
                {
                    OKXR.Utils.MessageObject.ShowRedirect("该区没有设置vip！", "moyulist.aspx");
                }
            }
        }


        protected void BtnSend_Click(object sender, EventArgs e)
        {
            // ddlvip.Text is the selected tier value. It must parse as an int and be above 0, or
            // the click does nothing.
            if (int.Parse(ddlvip.Text) > 0)
            {
                int id = OKXR.Common.OKXRRequest.GetInt("sid", 0);
                AdUnion.Web.mdsqlmodel mdsql = AdUnion.Web.mdsqlmodelFactory.GetModel(id);//获取一个区的服务器数据库信息

                AdUnion.Web.MirDivisionInfo midiv = AdUnion.Web.MirDivisionFactory.GetMDbyid(id);//获取一个区具体数据
                // The ownership check repeats on postback because sid is read from the query
                // string again.
                if (midiv.GM_ID != UserId) { Response.Redirect("MirDivisionManage.aspx"); }
                string sqlstr = "Select * From advip Where vipa = 1 and woooid= @woooid and vipudta=@vipudta";
                SqlParameter[] sqlparams = new SqlParameter[] { OKXR.Common.Database.MakeInParam("@woooid", SqlDbType.Int, 4, id), OKXR.Common.Database.MakeInParam("@vipudta", SqlDbType.Int, 4, int.Parse(ddlvip.Text)) };
                DataTable DT = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sqlstr, sqlparams).Tables[0];
                // If no row matches, the tier fields stay null and are joined into the message
                // below as empty text.
                if (DT.Rows.Count > 0)
                {
                    this.vip = DT.Rows[0]["vipudta"].ToString();
                    levela = DT.Rows[0]["levela"].ToString();
                    lya = DT.Rows[0]["lya"].ToString();
                    meina = DT.Rows[0]["meina"].ToString();
                    tga = DT.Rows[0]["tga"].ToString();
                    voa = DT.Rows[0]["voa"].ToString();
                    Pricea = DT.Rows[0]["iiexjma"].ToString(); 
                }
                // "," and "|" part the message's fields, so a name holding them cannot be sent.
                if (TxtUser.Text.Trim().IndexOfAny(new char[] { ',', '|' }) >= 0)
                {
                    Response.Write("<script>alert('VIP领取失败,游戏账号含有非法字符！');window.history.back();</script>");
                    return;
                }
                string b, u, s;//b命令，u数据,s发送内容组合
                b = "Vip|" + midiv.MD_PassWord + "|" + midiv.MD_Type + "|";
                // This lists the IP, account, tier, levela, voa, meina, tga and lya in this fixed
                // order, separated by commas and closed with |.
                u = (midiv.MD_IP + ",") + (TxtUser.Text.Trim() + ",") + (this.vip + ",") + (levela + ",") + (voa + ",") + (meina + ",") + (tga + ",") + (lya) + "|";
                // The database part follows: name and money name joined by a comma, then port,
                // user, password, sqltype and sqlquery, each closed with |.
                s = b + u + (mdsql.dbname + ",") + mdsql.dbmoneyname + "|" + mdsql.dbport + "|" + mdsql.dbuser + "|" + mdsql.dbpass + "|" + mdsql.sqltype + "|" + mdsql.sqlquery + "|";
                // MD_Port must parse as an int. A reply of "-1" is the only failure signal, and
                // any other reply counts as success.
                if (TCPserver.SendConfig(midiv.MD_IP, int.Parse(midiv.MD_Port), s) == "-1")
                {
                    Response.Write("<script>alert('VIP领取失败,请重新刷新页面！');window.history.back();</script>");
                }
                else
                {
                    Response.Write("<script>alert('VIP" + vip + "领取成功！');window.history.back();</script>");
                }
            }
        }

    }
}

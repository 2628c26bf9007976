/*
 * User page that lists the current user's failed sends from the SendErr table and lets the user
 * resend or delete one. On a first-load request with action set and IsFromThisSite true, an action
 * starting with "send" rebuilds a command string from the stored record and its MirDivision
 * settings. It sends that string with TCPserver.SendConfig and deletes the record when the reply
 * is "0". An action starting with "del" deletes the record directly. dataview then lists the
 * remaining records together with their MD_Name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OKXR.Common;
using AdUnion.Web;
using System.Data;
using OKXR.Payment;
using OKXR.Utils;

namespace WebPay.User
{
    public class SendErrList : UserBasePage
    {
        protected HtmlForm form1;
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Actions run only when the request is not a postback. The checks use StartsWith,
                // so any action beginning with "send" or "del" counts.
                if (Request["action"] != null && OKXRRequest.IsFromThisSite())
                {
                    string action = OKXRRequest.GetString("action");
                    if (action.StartsWith("send"))
                    {
                       // The select and both deletes are limited to rows whose GM_ID is the
                       // current UserId. A matching row is required, because Rows[0] is read
                       // directly.
                       DataTable dtSendErr = Database.ExecuteDataset(System.Data.CommandType.Text, "select * from SendErr where ID = " + OKXRRequest.GetInt("id", 0) + " and GM_ID = " + UserId).Tables[0];
                       MirDivisionInfo mdmodel = MirDivisionFactory.GetMDbyid((int)dtSendErr.Rows[0]["MD_ID"]);
                       double sendMoney = double.Parse(dtSendErr.Rows[0]["Money"].ToString());
                       // MD_Pay holds '|'-separated entries of comma-separated fields: field 0 is
                       // a pay type and field 2 a percentage added to the amount. The first entry
                       // whose type equals the record's PayType applies. For example, Money 100
                       // with field 2 of 10 gives 100 + 100*10/100 = 110. With no match the amount
                       // stays as stored.
                       string[] mdlist = mdmodel.MD_Pay.Split('|');
                       foreach(string md in mdlist)
                       {
                           if(int.Parse(md.Split(',')[0]) == int.Parse(dtSendErr.Rows[0]["PayType"].ToString()))
                           {
                               sendMoney =sendMoney + sendMoney*double.Parse(md.Split(',')[2])/100;
                               break;
                           }
                       }
                       

                       string sendStr = string.Empty;
                       // The command format depends on MD_Type after trimming and lower-casing. cs
                       // and cq send the amount rounded to a whole number. au, zx and mir3 first
                       // multiply it by MD_Bili. moyu sends it unscaled and adds MD_Bili as a
                       // separate field. Any other type leaves sendStr empty, and the empty string
                       // is still sent.
                       switch (mdmodel.MD_Type.Trim().ToLower())
                       {
                           case "cs":
                           case "cq":
                               // The "0" format rounds the amount to a whole number, so 109.6 is
                               // sent as "110".
                               sendStr = "Pay," + mdmodel.MD_Envir + "," + mdmodel.MD_PassWord + "," + dtSendErr.Rows[0]["UserName"].ToString() + "," + sendMoney.ToString("0") + ",2," + dtSendErr.Rows[0]["UserName"].ToString() + "  失败重发:" + dtSendErr.Rows[0]["Money"].ToString();
                               break;
                           case "au":
                               sendMoney = sendMoney * mdmodel.MD_Bili;
                               sendStr += "Pay," + mdmodel.MD_PassWord + "," + mdmodel.MD_XY + mdmodel.MD_BZ + "," + mdmodel.MD_Envir + "," + dtSendErr.Rows[0]["UserName"].ToString() + "," + sendMoney + ",2," + dtSendErr.Rows[0]["UserName"].ToString() + "  失败重发:" + dtSendErr.Rows[0]["Money"].ToString();
                               break;
                           case "moyu":
                               mdsqlmodel mdsql = mdsqlmodelFactory.GetModel((int)dtSendErr.Rows[0]["MD_ID"]);
                               GameModel gm = new GameModel();
                               gm = GameModelFactory.GetModelbybs(mdmodel.MD_Type);
                               // moyu uses '|' as its main separator and appends the database
                               // name, money column, port, user, password, SQL type and query from
                               // mdsql.
                               sendStr += "Pay|" + mdmodel.MD_PassWord + "|" + mdmodel.MD_Type + "|" + mdmodel.MD_IP + "," + dtSendErr.Rows[0]["UserName"].ToString() + "," + sendMoney + ",2," + dtSendErr.Rows[0]["UserName"].ToString() + "  失败重发:" + dtSendErr.Rows[0]["Money"].ToString() + "," + mdmodel.MD_Bili + "|" + mdsql.dbname + "," + mdsql.dbmoneyname + "|" + mdsql.dbport + "|" + mdsql.dbuser + "|" + mdsql.dbpass + "|" + mdsql.sqltype + "|" + mdsql.sqlquery;
                               break;
                           case "zx":
                           case "mir3":
                               sendMoney = sendMoney * mdmodel.MD_Bili;
                               mdsqlmodel _mdsql = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));
                               GameModel _gm = new GameModel();
                               _gm = GameModelFactory.GetModelbybs(mdmodel.MD_Type);
                               sendStr += "Pay," + mdmodel.MD_PassWord + "," + mdmodel.MD_Envir + "," + dtSendErr.Rows[0]["UserName"].ToString() + "," + sendMoney + ",2," + dtSendErr.Rows[0]["UserName"].ToString() + "  失败重发:" + dtSendErr.Rows[0]["Money"].ToString();
                               break;
                       }
                        // MD_Port must parse as an int. A reply of "0" counts as success and
                        // removes the record; any other reply keeps it and shows a message.
                        if (TCPserver.SendConfig(mdmodel.MD_IP, int.Parse(mdmodel.MD_Port),sendStr) == "0")
                        {
                            OKXR.Common.Database.ExecuteNonQuery(System.Data.CommandType.Text, "delete SendErr where ID = " + OKXRRequest.GetInt("id", 0) + " and GM_ID = " + UserId);
                        }
                        else
                        {
                            MessageObject.Show("补发失败，与服务器连接失败!");
                        }
                    }
                    else if (action.StartsWith("del"))
                    {
                        OKXR.Common.Database.ExecuteNonQuery(System.Data.CommandType.Text, "delete SendErr where ID = " + OKXRRequest.GetInt("id", 0) + " and GM_ID = " + UserId);
                    }
                }
                dataview();
            }
        }

        private void dataview()
        {
            // This is an inner join, so records whose MD_ID has no Mirdivision row are not listed.
            string sql = "select SendErr.ID,SendErr.UserName,SendErr.MD_ID,SendErr.PayType,SendErr.Money,SendErr.SendTime,Mirdivision.MD_Name from SendErr inner join Mirdivision on SendErr.MD_ID = Mirdivision.MD_Id where SendErr.GM_ID = " + UserId;
            DataTable DT = OKXR.Common.Database.ExecuteDataset(System.Data.CommandType.Text, sql).Tables[0];
            DT.Columns.Add("payname");
            foreach (DataRow r in DT.Rows)
            {
                // PayType 300 is shown as 短信. Other values show their PayMentFactory.PayType enum
                // name.
                if ((int)r["PayType"] == 300)
                {
                    r["payname"] = "短信";
                }
                else
                {
                    r["payname"] = Enum.GetName(typeof(PayMentFactory.PayType), (int)r["PayType"]);
                }
            }
            Repeater1.DataSource = DT;
            Repeater1.DataBind();
        }
    }
}

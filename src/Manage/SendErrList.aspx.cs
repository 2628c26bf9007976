/*
 * Lists failed sends stored in the SendErr table for a day range and lets an administrator resend
 * or delete one through the action and id query values. A resend loads the failed row and its
 * merchant record, raises the amount by the rate listed for its pay type, and builds a message
 * whose layout depends on MD_Type. It then sends that message with TCPserver.SendConfig, and a
 * reply of "0" deletes the row. After any action, dataview reloads the list, joined with
 * Mirdivision, for display.
 */
using System;
using System.Data;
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
using OKXR.Payment;

namespace WebPay.Manage
{
    public class SendErrList : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 加密验证
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            #endregion
            Admin.chkAdmin(new int[] { 0, 1 });
            if (!IsPostBack)
            {
                // The literal 1 in the format fixes the day, so the range starts on the first of
                // the current month.
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-1");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // Actions run only on a first GET that carries action and passes IsFromThisSite;
                // prefixes are matched, so any action starting with send or del qualifies.
                if (Request["action"] != null && OKXRRequest.IsFromThisSite())
                {
                    string action = OKXRRequest.GetString("action");
                    if (action.StartsWith("send"))
                    {
                        DataTable Failuretable = Database.ExecuteDataset(System.Data.CommandType.Text, "select * from SendErr where ID = " + OKXRRequest.GetInt("id", 0)).Tables[0];
                        // An id with no SendErr row skips the resend and just shows the list.
                        if (Failuretable.Rows.Count == 0)
                        {
                            dataview();
                            return;
                        }

                        string MD_IP, MD_Pay, MD_Type, MD_Port, MD_BZ, MD_XY, MD_Envir, MD_PassWord;
                        //商户
                        MirDivisionInfo model = MirDivisionFactory.GetMDbyid((int)Failuretable.Rows[0]["MD_ID"]);//商户实例
                        MD_IP = model.MD_IP;
                        MD_Type = model.MD_Type.Trim().ToLower();
                        MD_Pay = model.MD_Pay;
                        MD_Port = model.MD_Port;
                        MD_BZ = model.MD_BZ;
                        MD_XY = model.MD_XY;
                        MD_Envir = model.MD_Envir;
                        MD_PassWord = model.MD_PassWord;

                        //实际支付金额
                        double realMoney = double.Parse(Failuretable.Rows[0]["Money"].ToString());
                        // MD_Pay holds entries separated by '|' with fields separated by ',';
                        // field 0 is the pay type and field 2 a percentage. For PayType 5, entry
                        // "5,x,10" and Money 100, the amount becomes 100 + 100 * 10 / 100 = 110.
                        // Only the first matching entry applies, and no match leaves Money
                        // unchanged.
                        string[] pays = MD_Pay.Split('|');//支付方式
                        string sendmsg = string.Empty;//发送任务内容
                        foreach (string s in pays)
                        {
                            if (int.Parse(s.Split(',')[0]) == int.Parse(Failuretable.Rows[0]["PayType"].ToString()))
                            {
                                realMoney = realMoney + realMoney * double.Parse(s.Split(',')[2]) / 100;
                                break;
                            }
                        }

                        //网游出碓
                        if (MD_Type == "cq" || MD_Type == "cs")
                        {
                            // Format "0" rounds to a whole number, so 110.4 is sent as 110; the
                            // unadjusted Money follows the retry marker at the end.
                            sendmsg = "Pay," + MD_Envir + "," + MD_PassWord + "," + Failuretable.Rows[0]["UserName"].ToString() + "," + realMoney.ToString("0") + ",2," + Failuretable.Rows[0]["UserName"].ToString() + "  失败重发:" + Failuretable.Rows[0]["Money"].ToString();
                        }
                        //oc
                        else if (MD_Type == "au")
                        {
                            // The amount is scaled by MD_Bili before sending, and MD_XY and MD_BZ
                            // are joined with no separator between them.
                            realMoney = realMoney * model.MD_Bili;
                            sendmsg = "Pay," + MD_PassWord +","+ MD_XY+ MD_BZ+"," +MD_Envir+ "," + Failuretable.Rows[0]["UserName"].ToString() + "," + realMoney + ",2," + Failuretable.Rows[0]["UserName"].ToString() + "  失败重发:" + Failuretable.Rows[0]["Money"].ToString();

                        }
                        //魔域
                        else if (MD_Type == "moyu")
                        {
                            mdsqlmodel sqlmodel = mdsqlmodelFactory.GetModel((int)Failuretable.Rows[0]["MD_ID"]);
                            GameModel gmb = GameModelFactory.GetModelbybs(MD_Type);
                            // This layout keeps the amount unscaled, appends MD_Bili as its own
                            // field and adds the database fields from the mdsqlmodel stored under
                            // the row's MD_ID.
                            sendmsg = "Pay|" + MD_PassWord + "|" + MD_Type + "|" + MD_IP + "," + Failuretable.Rows[0]["UserName"].ToString() + "," + realMoney + ",2," + Failuretable.Rows[0]["UserName"].ToString() + "  失败重发:" + Failuretable.Rows[0]["Money"].ToString() + "," + model.MD_Bili + "|" + sqlmodel.dbname + "," + sqlmodel.dbmoneyname + "|" + sqlmodel.dbport + "|" + sqlmodel.dbuser + "|" + sqlmodel.dbpass + "|" + sqlmodel.sqltype + "|" + sqlmodel.sqlquery;
                        }
                        //中星
                        else if (MD_Type == "zx" || MD_Type == "mir3")
                        {
                            realMoney = realMoney * model.MD_Bili;
                            mdsqlmodel sqlmodel = mdsqlmodelFactory.GetModel(OKXRRequest.GetInt("sid", 0));
                            GameModel gmb = GameModelFactory.GetModelbybs(MD_Type);
                            sendmsg = "Pay," + MD_PassWord + "," + MD_Envir + "," + Failuretable.Rows[0]["UserName"].ToString() + "," + realMoney + ",2," + Failuretable.Rows[0]["UserName"].ToString() + "  失败重发:" + Failuretable.Rows[0]["Money"].ToString();

                        }

                        // MD_Port must parse as an int. Only a "0" reply deletes the row; any
                        // other reply keeps it listed and shows an error. An MD_Type outside the
                        // listed ones leaves sendmsg empty, and it is sent as such.
                        if (TCPserver.SendConfig(MD_IP, int.Parse(MD_Port), sendmsg) == "0")
                        {
                            Database.ExecuteNonQuery(System.Data.CommandType.Text, "delete SendErr where ID = " + OKXRRequest.GetInt("id", 0));
                        }
                        else
                        {
                            MessageObject.Show("补发失败，与服务器连接失败!");
                        }
                    }
                    else if (action.StartsWith("del"))
                    {
                        Database.ExecuteNonQuery(System.Data.CommandType.Text, "delete SendErr where ID = " + OKXRRequest.GetInt("id", 0));
                    }
                }
                // Runs after either action so the list reflects the change.
                dataview();
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            dataview();
        }
        private void dataview()
        {

            DateTime Stime = DateTime.Parse(StimeBox.Text.Trim());
            // The end date gets one more day so rows from that whole day pass the strict SendTime
            // < Etime test.
            DateTime Etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);

            // The dates are inserted as text in DateTime's default string form for the current
            // culture; the inner join drops SendErr rows whose MD_ID has no Mirdivision row.
            string strSql = "select SendErr.ID,SendErr.UserName,SendErr.MD_ID,SendErr.PayType,SendErr.GM_ID,SendErr.Money,SendErr.SendTime,Mirdivision.MD_Name from SendErr inner join Mirdivision on SendErr.MD_ID = Mirdivision.MD_Id where SendTime>'" + Stime + "' and SendTime<'" + Etime + "' order by SendErr.ID desc";
            DataTable tmpdt = Database.ExecuteDataset(System.Data.CommandType.Text, strSql).Tables[0];
            tmpdt.Columns.Add("payname");
            foreach (DataRow dr in tmpdt.Rows)
            {
                // PayType 300 gets the SMS label; other types use their PayMentFactory.PayType
                // name, which is null when no member matches.
                if ((int)dr["PayType"] == 300)
                {
                    dr["payname"] = "短信";
                }
                else
                {
                    dr["payname"] = Enum.GetName(typeof(PayMentFactory.PayType), (int)dr["PayType"]);
                }
            }
            Repeater1.DataSource = tmpdt;
            Repeater1.DataBind();
        }
    }
}

/*
 * Resends completed payment orders to one game server. On first load, the page checks that the
 * server named by the sid query value belongs to the current user and that its port answers. The
 * button handler then replays every completed order in the chosen date range to that server over
 * TCP. Each resent amount gets the bonus percentage configured for the order's payment type, and
 * each successful send is recorded through TCPserver.sendmsg.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using OKXR.Utils;
using System.Data;
using AdUnion.Web;

namespace WebPay.User
{
    public class MirSend_all : AdUnion.Web.UserBasePage
    {
        protected HtmlForm form1;
        protected TextBox txtmdname;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button BtnallSend;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");

                string action = OKXRRequest.GetString("action");
                switch (action)
                {
                    case "send":
                        MirDivisionInfo md = MirDivisionFactory.GetMDbyid(OKXRRequest.GetInt("sid",0));
                        // Response.Redirect with one argument ends the request, so the port check
                        // below runs only for the server's owner.
                        if (md.GM_ID != UserId)
                        {
                            Response.Redirect("MirDivisionManage.aspx");
                        }
                        // "-1" is the result treated as a failed connection; 1000 is passed as the
                        // timeout argument.
                        if(TCPserver.Mir_Connect(md.MD_IP,int.Parse(md.MD_Port),1000) == "-1") {
                            Response.Write("<script>alert('检查该服务器端口失败！');window.location='MirDivisionManage.aspx';</script>");
                        }
                        this.txtmdname.Text = md.MD_Name;
                        break;
                }
                
            }
            
        }

        protected void BtnallSend_Click(object sender, EventArgs e)
        {
            DateTime Stime, Etime;
            if (!DateTime.TryParse(StimeBox.Text.Trim(), out Stime) || !DateTime.TryParse(EtimeBox.Text.Trim(), out Etime))
            {
                MessageObject.Show("请输入正确的日期！");
                return;
            }
            // The parsed dates are midnights. Adding a day lets the strict less-than below include
            // every order completed on the end date itself.
            Etime = Etime.AddDays(1);

            int md_id = OKXRRequest.GetInt("sid",0);

            string strsql = "select * from dbo.User_Pay_Order where Status=2 and MD_ID = " + md_id + " and  CompleteTime>'"+Stime+"' and CompleteTime<'"+Etime+"'";

            DataTable dt = Database.ExecuteDataset(CommandType.Text, strsql).Tables[0];
            // Ownership is checked again because the postback takes sid from the query string,
            // independently of the first load.
            MirDivisionInfo md = MirDivisionFactory.GetMDbyid( OKXRRequest.GetInt("sid",0));
            if (md.GM_ID != UserId)
            {
                Response.Redirect("MirDivisionManage.aspx");
            }
            foreach(DataRow dr in dt.Rows)
            {
                double Amount = double.Parse(  dr["Amount"].ToString());                
                

                // MD_Pay entries are comma-separated fields joined by '|': field 0 is the payment
                // type and field 2 the bonus percent. Example: if field 0 is 3 and field 2 is 10,
                // an order of 100 with PayType 3 is sent as 110. Only the first matching entry
                // applies.
                foreach (string pay in md.MD_Pay.Split('|'))
                {
                    if (int.Parse(pay.Split(',')[0]) == int.Parse(dr["PayType"].ToString()))
                    {
                        Amount += Amount * double.Parse(pay.Split(',')[2]) / 100;
                        break;
                    }
                }

                // The command carries the boosted amount with one decimal place. The trailing note
                // and the logged record keep the original order amount.
                string result = "Pay," + md.MD_Envir + "," + md.MD_PassWord + "," + dr["UserName"].ToString() + "," + Amount.ToString("f1") + ",2," + dr["UserName"].ToString() + "  整区补发:" + dr["Amount"].ToString();

                // Orders whose send returns "-1" are skipped without notice, and the completion
                // message is shown either way.
                if (TCPserver.SendConfig(md.MD_IP, int.Parse(md.MD_Port), result) != "-1")
                {
                    TCPserver.sendmsg(dr["UserName"].ToString(), OKXRRequest.GetInt("sid", 0), Convert.ToDecimal(dr["Amount"].ToString()),
                                      result, int.Parse(dr["PayType"].ToString()), UserId);
                }
            }

            MessageObject.Show("发送完成,请查看充值网关上记录。");
        }
    }
}

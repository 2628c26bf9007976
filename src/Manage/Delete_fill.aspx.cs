/*
 * A two-stage data cleanup page guarded by chkAdmin with level 9 and no license check. Button3
 * compares TextBox2 with the OperationPwd app setting and, on a match, swaps panel1 for panel2.
 * btndel then requires txtcaozuo to begin with that same setting and the date to lie at least 7
 * days in the past. Only then does it call the "delete fill" procedure with that date.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Common;
using System.Data.SqlClient;

namespace WebPay.Manage
{
    public partial class Delete_fill : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            AdUnion.Web.Admin.chkAdmin(new int[] { 9 });
            if (!IsPostBack)
            {

                // The default is the first day of the current month. Early in a month that is
                // fewer than 7 days ago, so the delete is refused until an older date is entered.
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-01");
                panel2.Visible = false;
            }

        }
        protected void btndel_Click(object sender, EventArgs e)
        {
            string czpwd = System.Configuration.ConfigurationManager.AppSettings["OperationPwd"].ToString();
            // The check uses StartsWith, so any text beginning with the setting passes. For
            // example, a setting of "abc" accepts "abc" and "abc1".
            if (!txtcaozuo.Text.StartsWith(czpwd))
            {
                lbmsg.Text = "你没有权限使用该功能！";
                return;
            }
            // Days counts whole elapsed days, including the time of day. A date at midnight seven
            // days back passes at any time today, and a future date gives a negative number and is
            // refused.
            if (DateTime.Now.Subtract(DateTime.Parse(EtimeBox.Text)).Days < 7)
            {
                lbmsg.Text = "对不起只能清理一周之前数据"; return;
            }
            

            DateTime stime = DateTime.Parse(EtimeBox.Text);
            SqlParameter[] parameters ={             
                                                      Database.MakeInParam("@etime", SqlDbType.DateTime, 8,stime) };
            Database.ExecuteReader(CommandType.StoredProcedure, "delete fill", parameters);
            // The success text is set whenever the procedure call returns without throwing.
            lbmsg.Text = "数据清理成功！";
            return;
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            // Unlike the delete check, this is an exact match against the setting.
            if (System.Configuration.ConfigurationManager.AppSettings["OperationPwd"].Equals(TextBox2.Text))
            {
                panel1.Visible = false;
                panel2.Visible = true;
            }
            else
            {
                Label1.Text = "密码输入有误";
            }
        }
    }
}

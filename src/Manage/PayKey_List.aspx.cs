/*
 * Admin page, gated by Encrypt.PayTimeout and admin level 9, that shows the stored payment-channel
 * keys and chooses which channels are active. bindview reads every PayKey row and sets the two
 * drop-downs to the rows flagged pisok and pbanisok. It also copies each row's puserid, puserkey
 * and, for some ptype values, pusername into the public string fields the markup reads. panel2
 * holds the drop-downs and stays hidden until Button3_Click matches the OperationPwd app setting.
 * purlok_Click and btnbankok_Click clear a flag on all rows, set it on the chosen ptype and
 * rebind.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Utils;
using OKXR.Common;
using OKXR.Payment;
namespace WebPay.Manage
{
    public class PayKey_List : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected Panel panel1;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected Button Button3;
        protected Label Label1;
        protected Panel panel2;
        protected DropDownList ddlisurl;
        protected Button purlok;
        protected DropDownList ddlbankurl;
        protected Button btnbankok;
        /// <summary>
        /// Filled by bindview, chosen by each row's ptype; a field stays null when no row has its
        /// ptype.
        /// </summary>
        public string aliemail, aliid, alikey, c15, c15key, card70id, card70Key, ekaid, ekakey, kbid, kbkey, tenemial, tenid, tenkey, xqtid, xqtkey, yeeid, yeekey, zxid, zxkey, qishiid, qishikey, shengpayid, shengpaykey,pay67id,pay67key;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (AdUnion.Web.Encrypt.PayTimeout() == false)
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            AdUnion.Web.Admin.chkAdmin(9);
            if(!IsPostBack)
            {
                // Hidden on first load; Button3_Click is the handler that shows it.
                panel2.Visible = false;
                
                this.bindview();
            }
        }
        private void bindview()
        {
          
           
            PayKeyFactory payfact = new PayKeyFactory();
            DataTable dt = payfact.GetList("1=1");
            foreach (DataRow dr in dt.Rows)
            {
                // If several rows carry the flag, the last one read wins, since each match
                // overwrites the selection.
                if (int.Parse(dr["pisok"].ToString()) == 1)
                {
                    this.ddlisurl.Text=dr["ptype"].ToString();

                }
                
                if (int.Parse(dr["pbanisok"].ToString()) == 1)
                {
                    this.ddlbankurl.Text = dr["ptype"].ToString();

                }
                if (int.Parse(dr["ptype"].ToString()) == 102)
                {
                     this.yeeid=dr["puserid"].ToString();
                     // This key passes through StringText.Left with a length of 30 before it
                     // reaches the page.
                     this.yeekey = StringText.Left(dr["puserkey"].ToString(), 30, true);
                }
                else if (int.Parse(dr["ptype"].ToString()) == 101)
                {

                    this.aliid = dr["puserid"].ToString();
                    this.alikey = dr["puserkey"].ToString();
                    this.aliemail = dr["pusername"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 74)
                {
                    this.qishiid = dr["puserid"].ToString();
                    this.qishikey = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 70)
                {
                    this.card70id = dr["puserid"].ToString();
                    this.card70Key = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 51)
                {

                    this.xqtid = dr["puserid"].ToString();
                    this.xqtkey = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 95588)
                {

                    this.zxid = dr["puserid"].ToString();
                    this.zxkey = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 100)
                {

                    this.tenid = dr["puserid"].ToString();
                    this.tenkey = dr["puserkey"].ToString();
                    this.tenemial = dr["pusername"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 15173)
                {

                    this.c15 = dr["puserid"].ToString();
                    this.c15key = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 365)
                {

                    this.ekaid = dr["puserid"].ToString();
                    this.ekakey = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 500)
                {
                    this.shengpayid = dr["puserid"].ToString();
                    this.shengpaykey = dr["puserkey"].ToString();
                }
                else if (int.Parse(dr["ptype"].ToString()) == 300)
                {

                    this.kbid = dr["puserid"].ToString();
                    this.kbkey = dr["puserkey"].ToString();
                }
                // This is a separate if rather than else-if, but 400 matches none of the ptype
                // values above, so the outcome is the same.
                if (int.Parse(dr["ptype"].ToString()) == 400)
                {

                    this.pay67id = dr["puserid"].ToString();
                    this.pay67key = dr["puserkey"].ToString();
                }

            }
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            string str = System.Configuration.ConfigurationManager.AppSettings["OperationPwd"];
            // The comparison is exact and case-sensitive; on a match the password is kept in
            // Session and the page swaps panels.
            if (str.Equals(this.TextBox2.Text))
            {
                Session["OperationPwd"] = this.TextBox2.Text;
                this.panel1.Visible = false;
                this.panel2.Visible = true;
                this.bindview();
            }
            else
            {
                this.Label1.Text = "密码输入有误";
            }
        }
        protected void purlok_Click(object sender, EventArgs e)
        {
            string resetSql = "update PayKey set pisok = 0";
            // Clearing every row first leaves at most one row flagged when the next update matches
            // one ptype; if it matches none, no row stays flagged.
            Database.ExecuteNonQuery(CommandType.Text, resetSql);
            // int.Parse keeps the appended value numeric; a non-numeric selection throws before
            // this update runs.
            string str = "update PayKey set pisok = 1 where ptype=" + int.Parse(this.ddlisurl.Text);
            Database.ExecuteNonQuery(CommandType.Text, str);
            this.bindview();
        
        }
        protected void btnbankok_Click(object sender, EventArgs e)
        {

            string resetSql = "update PayKey set pbanisok = 0";
            // The same two-step reset, then set, as in purlok_Click, applied to pbanisok.
            Database.ExecuteNonQuery(CommandType.Text,  resetSql);
            string str = "update PayKey set pbanisok = 1 where ptype=" + int.Parse(this.ddlbankurl.Text);
            Database.ExecuteNonQuery(CommandType.Text, str);
            this.bindview();

        }
    }
}

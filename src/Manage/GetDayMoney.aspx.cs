/*
 * Admin page for batch payouts that runs after the PayTimeout and admin checks. It lists enabled
 * users whose balance exceeds an entered amount, ranked by balance, with a 1% charge column and
 * totals of balances and successful payouts. Checked boxes named ischecked carry user ids, and the
 * fields tm{id} and cg{id} carry each amount and charge. btnpmok_Click turns them into payout
 * records and debits balances. Button2_Click exports them as a semicolon-separated text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data;
using OKXR.Common;
using OKXR.Payment;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class GetDayMoney : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtumoney;
        protected System.Web.UI.WebControls.Button btnserch;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.Button btnpmok;

        /// <summary>
        /// Holds the sum of money over every ADUser row, set by BindDataOrderby for the markup.
        /// </summary>
        protected string wzfmoney = string.Empty;
        /// <summary>
        /// Holds the sum of PayList money in PaySuccess status, counting only records that join to
        /// an ADUser row.
        /// </summary>
        protected string yzfmoney = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // When PayTimeout returns false, the page only writes an alert script that sends the
            // browser to the site root. No admin check and no binding run in that case.
            if(!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else
            {
                Admin.chkAdmin(0);
                // Binding runs only on the first request. Postbacks rebind through btnserch_Click,
                // which applies the threshold typed in.
                if(!IsPostBack)
                {
                    BindDataOrderby();
                }
            }
        }

        private void BindDataOrderby()
        {
            string wsql="select sum(money) from aduser";
            wzfmoney=Database.ExecuteScalar(CommandType.Text,wsql).ToString();
            string sql="SELECT sum(P.Money) FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 and P.Status=" + (int)PayStatus.PaySuccess;
            yzfmoney=Database.ExecuteScalar(CommandType.Text,sql).ToString();

            int pageindex=1;

            // The query takes ranks 1 to 10000 of the balance ranking; these values are fixed, not
            // paged.
            int pagesize=10000;

            // The threshold box must hold a decimal, because decimal.Parse throws on empty or
            // non-numeric text.
            decimal allmoney=decimal.Parse(txtumoney.Text);

            Pay_PriceFactory ppft=new Pay_PriceFactory();
            DataTable dtpri=ppft.GetList(" 1=1").Tables[0];
            // stime and otime are both today's date at midnight, produced by formatting the date
            // and parsing it back.
            DateTime stime=DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
            DateTime otime=DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
            DataTable dtspd=DayData.GetDayData(stime,otime,0);
            // ROW_NUMBER ranks every ADUser row by money before any filter, so the rank also
            // counts disabled and below-threshold users. The outer query keeps enabled users
            // ranked within the range whose money is strictly above the threshold.
            string strsql="SELECT * FROM \r\n"+
                "\t(\r\n"+
                "\t\tSELECT ADUser.*,\r\n"+
                "\t\t\t  ROW_NUMBER() OVER( order by money desc) AS P_ROW FROM ADUser WHERE 1=1 "+
                ")FF WHERE FF.Status =  "+(int)UserStatusEnum.Enable+" and FF.P_ROW between "+pageindex+" AND "+pagesize+" and FF.Money>"+allmoney+"";
            DataTable dtusr=Database.ExecuteDataset(CommandType.Text,strsql).Tables[0];
            // Adds three columns for the repeater: UM_Money copies Money, Mername receives the
            // price plan name, and mcg holds the 1% charge.
            dtusr.Columns.Add("UM_Money");
            dtusr.Columns.Add("Mername");
            dtusr.Columns.Add("mcg");
            foreach(DataRow dr in dtusr.Rows)
            {
                foreach(DataRow dr1 in dtpri.Rows)
                {
                    // Every price row is scanned, so if several share the user's Member_Type, the
                    // last one's Pay_Name wins. With no match, the column stays DBNull.
                    if((int)dr["Member_Type"]==(int)dr1["Pri_Type"])
                    {
                        // DataRow lookup by name falls back to a case-insensitive match, so
                        // MerName writes the Mername column.
                        dr["MerName"]=dr1["Pay_Name"].ToString();
                    }
                }
                dr["UM_Money"]=dr["Money"].ToString();
                double allmon=double.Parse(dr["Money"].ToString());
                // The charge is 1% of the balance: a Money of 2500 gives an mcg of 25.
                double invm=allmon*0.01;
                dr["mcg"]=invm;
            }            
            Repeater1.DataSource=dtusr;
            Repeater1.DataBind();
        }

        protected void btnpmok_Click(object sender, EventArgs e)
        {
            // ischecked arrives as the comma-joined values of the checked boxes. Null or empty
            // means nothing was selected, and the click does nothing.
            string ischecked=Request.Form["ischecked"];
            switch(ischecked)
            {
                case null :
                case "" :
                     return;
                default:
                    string[] stringlist=ischecked.Split(',');
                    for(int i=0;i<stringlist.Length;i++)
                    {
                        string uid=stringlist[i];
                        // Each id gets its own PayList record, inserted in PayToExamine status
                        // before the balance is checked. The returned ID is stored so that later
                        // Update calls target that row.
                        PayListInfo info=new PayListInfo();
                        info.AddTime=DateTime.Now;
                        // The amount and charge come from the fields tm and cg followed by the id.
                        // A missing or non-numeric value throws and ends the loop, and the ids
                        // before it stay processed.
                        info.Money=decimal.Parse(Request.Form["tm"+uid].Trim());
                        info.Status=(int)PayStatus.PayToExamine;
                        info.Uid=int.Parse(uid);
                        info.Charges=decimal.Parse(Request.Form["cg"+uid].Trim());
                        info.PayTime=DateTime.Now;
                        info.ID=PayFactory.Add(info);
                        UserInfo user=UserFactory.GetUserInfoById(info.Uid);
                        // The balance is debited only when it covers the amount: a balance of 500
                        // and an amount of 300 leave 200. A short balance, or an UpdateUserInfo
                        // call that returns false, moves the record to PayfulSuccess status
                        // instead.
                        if(user.Money>=info.Money)
                        {
                            user.Money=user.Money-info.Money;
                            if(!UserFactory.UpdateUserInfo(user))
                            {
                                info.Status=(int)PayStatus.PayfulSuccess;
                                PayFactory.Update(info);
                            }
                        }
                        else
                        {
                            info.Status=(int)PayStatus.PayfulSuccess;
                            PayFactory.Update(info);
                        }
                    }
                    // Once every id is handled, an alert script sends the browser to
                    // PayMoney.aspx.
                    Response.Write("<script>alert('批量自动审核成功');location.href='PayMoney.aspx';</script>");

                break;
            }
        }

        protected void btnserch_Click(object sender, EventArgs e)
        {
            BindDataOrderby();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            string ischecked=Request.Form["ischecked"];
            switch(ischecked)
            {
                case null :
                case "" :
                     return;
                default:
                    List<string> idlist=new List<string>();
                    // Entries are trimmed, and only those that parse as integers reach the IN
                    // list: "3, 7,x" yields IN (3,7).
                    foreach(string id in ischecked.Split(','))
                    {
                        int idvalue;
                        if(int.TryParse(id.Trim(),out idvalue))
                            idlist.Add(idvalue.ToString());
                    }
                    string strsql="SELECT * from aduser where ID in ("+string.Join(",",idlist)+") order by money desc";
                    StringBuilder strxls=new StringBuilder();		
                    // The first line is a fixed header of eight semicolon-separated column titles.
                    strxls.Append("批次号;订单号;银行帐户名;银行帐号;开户银行;开户银行所在省;开户银行所在市;结算金额");			
                    strxls.Append("\r\n");			
                    DataTable dt=Database.ExecuteDataset(CommandType.Text,strsql).Tables[0];	
                    foreach(DataRow dr in dt.Rows)
                    {
                        // For each returned row, the raw, untrimmed ischecked entries are scanned
                        // for one equal to the row's ID, and that entry names the tm field holding
                        // the amount. A CRLF follows every row, whether or not an entry matched.
                        string[] stringlist=ischecked.Split(',');
                        foreach(string str in stringlist)
                        {
                            if(str==dr["ID"].ToString())
                            {
                                
                                // The written fields are UserName, "--", PayeeName, Account,
                                // PayeeBank, "--", "--" and the amount, which lines up with the
                                // eight header columns.
                                strxls.Append(dr["UserName"].ToString() + ";--;" + dr["PayeeName"] + ";" + dr["Account"] + ";" + dr["PayeeBank"] + ";--;--;" + Request.Form["tm"+str].Trim());
                            }
                        }
                        strxls.Append("\r\n");		
                         
                    }	
                    string output=strxls.ToString();	
                    System.IO.StringWriter sw=new System.IO.StringWriter();
                    sw.Write(output);
                    sw.WriteLine();	
                    // The response is cleared, unbuffered, set to GB2312 and served as an
                    // attachment named after today's date with a .txt extension. Response.End then
                    // stops the rest of the page from rendering.
                    System.Web.HttpContext.Current.Response.Clear();			
                    System.Web.HttpContext.Current.Response.Buffer=false;	
                    System.Web.HttpContext.Current.Response.Charset="GB2312";
                    System.Web.HttpContext.Current.Response.AddHeader("Content-Disposition","attachment; filename="+DateTime.Now.ToString("yyyy-MM-dd")+".txt");				
                    System.Web.HttpContext.Current.Response.ContentEncoding=System.Text.Encoding.GetEncoding("GB2312");			
                    System.Web.HttpContext.Current.Response.Write(sw);
                    System.Web.HttpContext.Current.Response.End();
                break;
            }
        }


    }
}

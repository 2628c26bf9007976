/*
 * Shows rate tables for the logged-in user. On first load it reads the Pay_Price row for the
 * user's Member_Type and the row for Pri_Type 0. From them it builds a script in _js that writes
 * each rate as a percentage into the elements price_{n} and gmprice_{n}, for n from 100 to 114 and
 * 300. It also stores the rows with Pri_Type 0 to 4 in the static dtu, which getpricenanme and
 * getpricepric turn into table cells.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using System.Data;
using OKXR.Common;

namespace WebPay.Pman
{
    public class Settlement : PUserBasepage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_100;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_101;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_102;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_103;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_104;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_105;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_106;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_107;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_108;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_109;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_110;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_111;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_112;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_113;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_114;
        protected System.Web.UI.HtmlControls.HtmlGenericControl price_300;

        /// <summary>
        /// Static, so one table is shared by all requests in the application. The helpers read
        /// whatever the latest first load stored, and they throw while it is still null.
        /// </summary>
        public static DataTable dtu;
        protected string _js = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the first request builds _js, so on postback it stays empty.
            if(!IsPostBack)
            {
                
                UserInfo userinfo=UserFactory.GetUserInfoById(base.UserId);
                string strsql="select * from Pay_Price where Pri_Type = "+userinfo.Member_Type;
                DataTable dtt=OKXR.Common.Database.ExecuteDataset(CommandType.Text,strsql).Tables[0];
                string strpric=string.Empty;
                for(int j=100;j<=114;j++)
                {
                    // Rows[0] must exist for the user's type. A stored rate of 0.5 is multiplied
                    // by 100 and printed as 50%.
                    strpric=Convert.ToString(Convert.ToDouble(dtt.Rows[0]["Pay_"+j.ToString()].ToString())*100)+"%";
                    _js=_js+"document.getElementById(\"price_"+j.ToString()+"\").innerHTML='"+strpric+"';";
                }
                strpric=Convert.ToString(Convert.ToDouble(dtt.Rows[0]["Pay_300"].ToString())*100)+"%";
                _js=_js+"document.getElementById(\"price_300\").innerHTML='"+strpric+"';";

                // The Pri_Type 0 row fills the gmprice_ elements with the same percentage
                // formatting.
                string strsql1="select * from Pay_Price where Pri_Type = 0";
                DataTable dtt1=OKXR.Common.Database.ExecuteDataset(CommandType.Text,strsql1).Tables[0];

                // Selects Pri_Type 0 through 4 inclusive; the helpers emit one cell per row, in
                // the order returned.
                string strsql2="select * from Pay_Price where Pri_Type >= 0 and Pri_Type<5";
                dtu=Database.ExecuteDataset(CommandType.Text,strsql2).Tables[0];
                string strpric1=string.Empty;
                for(int j = 100; j <= 114; j++)
                {
                    strpric1 = Convert.ToString(Convert.ToDouble(dtt1.Rows[0]["Pay_" + j.ToString()].ToString()) * 100) + "%";
                    _js = _js + "document.getElementById(\"gmprice_" + j.ToString() + "\").innerHTML='" + strpric1 + "';";
                }
                strpric1=Convert.ToString(Convert.ToDouble(dtt1.Rows[0]["Pay_300"].ToString())*100)+"%";
                _js=_js+"document.getElementById(\"gmprice_300\").innerHTML='"+strpric1+"';";
            }
        }

        protected static string getpricenanme()
        {
            string pricename=string.Empty;
            foreach(DataRow dr in dtu.Rows)
            {
                pricename=pricename+" <td>"+dr["Pay_Name"].ToString()+"</td>";
            }
            return pricename;
        }

        protected static string getpricepric(int type)
        {
            string pricvalue = string.Empty;
            foreach(DataRow dr in dtu.Rows)
            {
                // type picks the column: 103 reads Pay_103 from each row, and a type with no such
                // column throws.
                string strpric=Convert.ToString(Convert.ToDouble(dr["Pay_"+type.ToString()].ToString())*100)+"%";
                pricvalue=pricvalue+" <td>"+strpric+"</td>";
            }
            return pricvalue;
        }
    }
}

/*
 * Admin page that searches registered users by uid, ad type and date range and shows them in
 * GridView1 with a pager. Page_Load checks Encrypt.PayTimeout first and stops with an alert when
 * it returns false. Otherwise it calls Admin.chkAdmin(0), and on the first request sets both dates
 * to today and fills the ad type list. The search button and the pager event both call BindData.
 * BindData queries through RegUserFactory and adds readable names for the ad type and status
 * columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;
using AdUnion.Web.CPA;

namespace WebPay.Manage
{
    public partial class RegUserList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //校验授权
            if (Encrypt.PayTimeout() == false)
            {
                // Only this script is written, and it sends the browser to the site root. The
                // admin check and the form setup below are skipped.
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
            }
            else 
            {
            Admin.chkAdmin(0);
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");

                // 999 is the sentinel for all types. BindData tests for it to choose the
                // GetUserList overload without an ad type.
                AdsTypeList.Items.Add(new ListItem("—全部—", "999"));
                foreach (int iState in Enum.GetValues(typeof(AdsTypeEnum)))
                {
                    // Each enum member becomes an item whose text is its name and whose value is
                    // its number.
                    AdsTypeList.Items.Add(new ListItem(Enum.GetName(typeof(AdsTypeEnum), iState), iState.ToString()));
                
                }
            }
            }
        }
        protected void BindData()
        {
            PBox1.Clear();
            System.Data.DataTable dataquery;
            RegUserInfo search = new RegUserInfo();
            RegUserFactory manager = new RegUserFactory { PageIndex = PBox1.CurrentPage };
            DateTime st = DateTime.Parse(StimeBox.Text.Trim());
            // One day is added, so the end bound is midnight after the chosen day. That lets
            // records from the whole chosen day fall inside the range. DateTime.Parse throws if
            // either box is not a date.
            DateTime et = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
            int Uid = 0;
            // A blank or non-numeric uid leaves Uid at 0, and that 0 is passed to the factory as
            // is.
            Int32.TryParse(UidBox.Text.Trim(), out Uid);
            search.Uid = Uid;
            if (AdsTypeList.SelectedValue != "999")
            {
                search.AdsType = (AdsTypeEnum)int.Parse(AdsTypeList.SelectedValue);
                dataquery = manager.GetUserList(search, search.AdsType, st, et);
            }
            else
                dataquery = manager.GetUserList(search, st, et);

            // These are string columns filled row by row below. A row whose AdsType matches none
            // of the three cases gets no type name, and SCPS rows are also labelled CPS.
            dataquery.Columns.Add("AdsTypeName");
            dataquery.Columns.Add("UserStatusName");
            foreach (System.Data.DataRow dr in dataquery.Rows)
            {
                switch (Convert.ToInt32(dr["AdsType"])) { 
                    case (int)AdsTypeEnum.CPA:
                        dr["AdsTypeName"] = "CPA";
                        break;
                    case (int)AdsTypeEnum.CPS:
                        dr["AdsTypeName"] = "CPS";
                        break;
                    case (int)AdsTypeEnum.SCPS:
                        dr["AdsTypeName"] = "CPS";
                        break;
                
                }
                int status = Convert.ToInt32(dr["Status"]);
                dr["UserStatusName"] = Enum.GetName(typeof(RegUserStatusEnum), status);
                
            }

            // The factory sets Total during the query, so it must be read after GetUserList.
            PBox1.Total = manager.Total;
            GridView1.DataSource = dataquery.DefaultView;
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }
        protected void Spliter_Click(object sender, EventArgs e)
        {
            // The pager event re-queries at PBox1.CurrentPage with the current search fields.
            BindData();
        }
    }
}

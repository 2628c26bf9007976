/*
 * Lists payment records for an administrator, filtered by an optional user id, a status and a day
 * range, one page at a time through PBox1. The first GET fills both dates with today and builds
 * the status list. The search button and the pager both call BindData, which reads the filters,
 * asks CPS.GetPayList for the current page, adds display text columns and binds GridView1.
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
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.Manage
{
    public class PayList : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox UidBox;
        protected DropDownList StatusList;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected OKXR.Common.SpliterBox.PBox PBox1;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 加密验证
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            #endregion
            Admin.chkAdmin(new int[] { 0 });
            if (!IsPostBack)
            {
                StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // The extra item with value "999" comes first; the rest are one item per
                // CPS.FillMoneyStatusEnum value, labelled with the enum member name.
                StatusList.Items.Add(new ListItem("—不限—", "999"));
                foreach (int Status in Enum.GetValues(typeof(CPS.FillMoneyStatusEnum)))
                {
                    StatusList.Items.Add(new ListItem(Enum.GetName(typeof(CPS.FillMoneyStatusEnum), Status), Status.ToString()));
                }
            }
        }
        protected void BindData()
        {


            PBox1.Clear();
            DataTable dt;

            // DateTime.Parse throws a FormatException when either box holds text that is not a
            // date.
            DateTime Stime = DateTime.Parse(StimeBox.Text.Trim());
            // Adding a day makes the end date inclusive: an end date D becomes the midnight that
            // starts D + 1.
            DateTime Etime = DateTime.Parse(EtimeBox.Text.Trim()).AddDays(1);
             

            int Status =int.Parse(StatusList.SelectedValue);
            int totalsize = 0;
            double SumMoney = 0;
            int uid = 0;
            // TryParse leaves uid at 0 for blank or non-numeric text, which selects the overload
            // without a user id.
            int.TryParse(UidBox.Text.Trim(), out uid);
            if (uid > 0)
                dt = CPS.GetPayList(uid, Status, PBox1.CurrentPage, ref totalsize, ref SumMoney, Stime, Etime);
            else
                dt = CPS.GetPayList(Status, PBox1.CurrentPage, ref totalsize, ref SumMoney, Stime, Etime);
            dt.Columns.Add("PayStatus");
            dt.Columns.Add("UserType");
            foreach (DataRow dr in dt.Rows)
            {
                // Status values outside the three cases leave PayStatus empty; the same holds for
                // AdsType values and UserType below.
                switch (Convert.ToInt32(dr["Status"]))
                {
                    case (int)CPS.FillMoneyStatusEnum.扣量:
                        dr["PayStatus"] = "扣量";
                        break;
                    case (int)CPS.FillMoneyStatusEnum.渠道锁定:
                        dr["PayStatus"] = "渠道锁定";
                        break;
                    case (int)CPS.FillMoneyStatusEnum.正常:
                        dr["PayStatus"] = "正常";
                        break;
                }
                switch (Convert.ToInt32(dr["AdsType"]))
                {
                    case (int)AdsTypeEnum.CPA:
                        dr["UserType"] = "CPA";
                        break;
                    case (int)AdsTypeEnum.CPS:
                        dr["UserType"] = "CPS";
                        break;
                    case (int)AdsTypeEnum.SCPS:
                        dr["UserType"] = "SCPS";
                        break;
                }
            }
            PBox1.Total = totalsize;
            // SumMoney and totalsize come back through the ref arguments; "c2" formats the sum
            // with the current culture's currency symbol and two decimals.
            PBox1.Text = "本次总金额：" + SumMoney.ToString("c2") + "元";
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();
        }
        protected void Spliter_Click(object sender, EventArgs e)
        {
            BindData();
        }
    }
}

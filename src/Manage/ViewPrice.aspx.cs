/*
 * Admin form that shows and saves one price row, chosen by the Pri_Type request value, with
 * sixteen rate fields: Pay_100 to Pay_114 and Pay_300. ShowInfo loads the row with
 * Pay_PriceFactory.GetModel and shows each stored value times 100. Button1_Click requires every
 * box to be non-empty, divides each entry by 100, and writes all sixteen back with Update. The
 * stored values are the box values scaled down by 100, so 85 in a box is stored as "0.85".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OKXR.Common;
using OKXR.Payment;

namespace WebPay.Manage
{
    public class ViewPrice : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label txtPri_Type;
        protected Label txtType;
        protected TextBox txtPay_100;
        protected TextBox txtPay_101;
        protected TextBox txtPay_102;
        protected TextBox txtPay_103;
        protected TextBox txtPay_104;
        protected TextBox txtPay_105;
        protected TextBox txtPay_106;
        protected TextBox txtPay_107;
        protected TextBox txtPay_108;
        protected TextBox txtPay_109;
        protected TextBox txtPay_110;
        protected TextBox txtPay_111;
        protected TextBox txtPay_112;
        protected TextBox txtPay_113;
        protected TextBox txtPay_300;
        protected TextBox txtPay_114;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.Admin.chkAdmin(new int[] { 0 });
            // When Pri_Type is absent from the request, nothing is loaded and the boxes stay
            // empty.
            if (!IsPostBack && Request["Pri_Type"] != null)
            {
                ShowInfo();
                // The label reads 代理 when Pri_Type equals MemberType.Daili and 会员 for any value at
                // or above MemberType.PuTong. Other values leave the label as it was.
                if (OKXRRequest.GetInt("Pri_Type", 0) == (int)AdUnion.Web.MemberType.Daili)
                {
                    txtType.Text = "代理";
                }
                else if (OKXRRequest.GetInt("Pri_Type", 0) >= (int)AdUnion.Web.MemberType.PuTong)
                {
                    txtType.Text = "会员";
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each empty box adds a line to strErr, using a literal \n escape. Saving goes ahead
            // only when strErr is still empty, so one empty box blocks the whole update.
            string strErr = "";
            if (txtPay_100.Text == "")
            {
                strErr += "Pay_100不能为空！\\n";
            }
            if (txtPay_101.Text == "")
            {
                strErr += "Pay_101不能为空！\\n";
            }
            if (txtPay_102.Text == "")
            {
                strErr += "Pay_102不能为空！\\n";
            }
            if (txtPay_103.Text == "")
            {
                strErr += "Pay_103不能为空！\\n";
            }
            if (txtPay_104.Text == "")
            {
                strErr += "Pay_104不能为空！\\n";
            }
            if (txtPay_105.Text == "")
            {
                strErr += "Pay_105不能为空！\\n";
            }
            if (txtPay_106.Text == "")
            {
                strErr += "Pay_106不能为空！\\n";
            }
            if (txtPay_107.Text == "")
            {
                strErr += "Pay_107不能为空！\\n";
            }
            if (txtPay_108.Text == "")
            {
                strErr += "Pay_108不能为空！\\n";
            }
            if (txtPay_109.Text == "")
            {
                strErr += "Pay_109不能为空！\\n";
            }
            if (txtPay_110.Text == "")
            {
                strErr += "Pay_110不能为空！\\n";
            }
            if (txtPay_111.Text == "")
            {
                strErr += "Pay_111不能为空！\\n";
            }
            if (txtPay_112.Text == "")
            {
                strErr += "Pay_112不能为空！\\n";
            }
            if (txtPay_113.Text == "")
            {
                strErr += "Pay_113不能为空！\\n";
            }
            if (txtPay_300.Text == "")
            {
                strErr += "Pay_300不能为空！\\n";
            }
            if (txtPay_114.Text == "")
            {
                strErr += "Pay_114不能为空！\\n";
            }
            if (strErr == "")
            {
                // Pri_Type is read from the request again, and a postback to the same URL still
                // carries it. If it is missing it defaults to 0.
                int Pri_Type = OKXRRequest.GetInt("Pri_Type", 0);
                string Pay_100 = Convert.ToString(Convert.ToDouble(txtPay_100.Text) / 100);
                string Pay_101 = Convert.ToString(Convert.ToDouble(txtPay_101.Text) / 100);
                string Pay_102 = Convert.ToString(Convert.ToDouble(txtPay_102.Text) / 100);
                string Pay_103 = Convert.ToString(Convert.ToDouble(txtPay_103.Text) / 100);
                string Pay_104 = Convert.ToString(Convert.ToDouble(txtPay_104.Text) / 100);
                string Pay_105 = Convert.ToString(Convert.ToDouble(txtPay_105.Text) / 100);
                string Pay_106 = Convert.ToString(Convert.ToDouble(txtPay_106.Text) / 100);
                string Pay_107 = Convert.ToString(Convert.ToDouble(txtPay_107.Text) / 100);
                string Pay_108 = Convert.ToString(Convert.ToDouble(txtPay_108.Text) / 100);
                string Pay_109 = Convert.ToString(Convert.ToDouble(txtPay_109.Text) / 100);
                string Pay_110 = Convert.ToString(Convert.ToDouble(txtPay_110.Text) / 100);
                string Pay_111 = Convert.ToString(Convert.ToDouble(txtPay_111.Text) / 100);
                string Pay_112 = Convert.ToString(Convert.ToDouble(txtPay_112.Text) / 100);
                string Pay_113 = Convert.ToString(Convert.ToDouble(txtPay_113.Text) / 100);
                string Pay_300 = Convert.ToString(Convert.ToDouble(txtPay_300.Text) / 100);
                string Pay_114 = Convert.ToString(Convert.ToDouble(txtPay_114.Text) / 100);

                // A new factory object gets Pri_Type and all sixteen values from the form before
                // Update is called.
                Pay_PriceFactory PF = new Pay_PriceFactory();
                PF.Pri_Type = Pri_Type;
                PF.Pay_100 = Pay_100;
                PF.Pay_101 = Pay_101;
                PF.Pay_102 = Pay_102;
                PF.Pay_103 = Pay_103;
                PF.Pay_104 = Pay_104;
                PF.Pay_105 = Pay_105;
                PF.Pay_106 = Pay_106;
                PF.Pay_107 = Pay_107;
                PF.Pay_108 = Pay_108;
                PF.Pay_109 = Pay_109;
                PF.Pay_110 = Pay_110;
                PF.Pay_111 = Pay_111;
                PF.Pay_112 = Pay_112;
                PF.Pay_113 = Pay_113;
                PF.Pay_300 = Pay_300;
                PF.Pay_114 = Pay_114;
                PF.Update();
            }
        }

        /// <summary>
        /// 数据显示
        /// </summary>
        private void ShowInfo()
        {
            Pay_PriceFactory PF = new Pay_PriceFactory();
            // GetModel fills PF's own fields with the row for Pri_Type, and the lines below read
            // the values back from PF.
            PF.GetModel(OKXRRequest.GetInt("Pri_Type", 0));
            // The type label shows the MemberType enum name for Pri_Type. When no member has that
            // value, Enum.GetName returns null and the label is blank.
            txtPri_Type.Text = Enum.GetName(typeof(AdUnion.Web.MemberType), OKXRRequest.GetInt("Pri_Type", 0));
            // Each stored value is parsed and multiplied by 100, the reverse of the save step, so
            // "0.85" shows as 85.
            txtPay_100.Text = Convert.ToString(Convert.ToDouble(PF.Pay_100) * 100);
            txtPay_101.Text = Convert.ToString(Convert.ToDouble(PF.Pay_101) * 100);
            txtPay_102.Text = Convert.ToString(Convert.ToDouble(PF.Pay_102) * 100);
            txtPay_103.Text = Convert.ToString(Convert.ToDouble(PF.Pay_103) * 100);
            txtPay_104.Text = Convert.ToString(Convert.ToDouble(PF.Pay_104) * 100);
            txtPay_105.Text = Convert.ToString(Convert.ToDouble(PF.Pay_105) * 100);
            txtPay_106.Text = Convert.ToString(Convert.ToDouble(PF.Pay_106) * 100);
            txtPay_107.Text = Convert.ToString(Convert.ToDouble(PF.Pay_107) * 100);
            txtPay_108.Text = Convert.ToString(Convert.ToDouble(PF.Pay_108) * 100);
            txtPay_109.Text = Convert.ToString(Convert.ToDouble(PF.Pay_109) * 100);
            txtPay_110.Text = Convert.ToString(Convert.ToDouble(PF.Pay_110) * 100);
            txtPay_111.Text = Convert.ToString(Convert.ToDouble(PF.Pay_111) * 100);
            txtPay_112.Text = Convert.ToString(Convert.ToDouble(PF.Pay_112) * 100);
            txtPay_113.Text = Convert.ToString(Convert.ToDouble(PF.Pay_113) * 100);
            txtPay_300.Text = Convert.ToString(Convert.ToDouble(PF.Pay_300) * 100);
            txtPay_114.Text = Convert.ToString(Convert.ToDouble(PF.Pay_114) * 100);
        }
    }
}

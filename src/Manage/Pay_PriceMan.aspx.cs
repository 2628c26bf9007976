/*
 * Lists price records and lets an administrator edit one after entering the operation password.
 * The first GET binds Repeater1. When a Pri_Type query value is present and
 * Session["OperationPwd"] already matches the OperationPwd app setting, the record is loaded into
 * the form and panel1 is hidden; otherwise panel2 is hidden. Button3_Click checks the typed
 * password, stores it in the session and swaps the panels. Rates are shown as percentages and
 * stored as fractions: ShowInfo multiplies each stored value by 100, and btn_save_Click divides
 * each entry by 100 before Update.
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

using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

using OKXR.Payment;

namespace WebPay.Manage
{
    public class Pay_PriceMan : System.Web.UI.Page
    {
        protected HtmlForm form1;
        /// <summary>
        /// Hidden once a matching password is known, either from the session on load or from
        /// Button3.
        /// </summary>
        protected Panel panel1;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected Button Button3;
        protected Label Label1;
        /// <summary>
        /// Shown only when the password matches; hidden on a first GET without it.
        /// </summary>
        protected Panel panel2;
        protected Repeater Repeater1;
        /// <summary>
        /// Each txtPay_ box maps to the model property with the same suffix and holds a percentage;
        /// txtPay_300 sits between 113 and 114 here but is handled like the rest.
        /// </summary>
        protected TextBox txtpay_name;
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
        protected Button btn_save;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region  加密验证
            // On a false PayTimeout, the alert is written and Page_Load stops before the admin
            // check and binding.
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            #endregion
            // Here the list holds 9, where CreateTemplate, EditPayKey and PayList pass 0.
            Admin.chkAdmin(new int[] { 9 });
            if (!IsPostBack)
            {
                bindview();
                // Pri_Type selects the record to edit; both conditions are needed to skip the
                // password prompt on a direct load.
                if (Request["Pri_Type"] != null && ConfigurationManager.AppSettings["OperationPwd"].Equals(Session["OperationPwd"]))
                {
                    ShowInfo();
                    this.panel1.Visible = false;
                }
                else
                {
                    this.panel2.Visible = false;
                }
            }
        }

        private void bindview()
        {
            Pay_PriceFactory priceFactory = new Pay_PriceFactory();
            // The argument reads as a condition plus ordering: "1=1" followed by "order by id
            // asc".
            DataTable dt = priceFactory.GetList("1=1 order by id asc").Tables[0];
            dt.Columns.Add("usetypename");
            dt.Columns.Add("MerName");
            foreach (DataRow it in dt.Rows)
            {
                // Pri_Type must be an int column for these casts. MemberType.Daili and -2 get
                // fixed labels, values from PuTong up to but not including vDaiLi get the member
                // label, values from vDaiLi up get the agent label, and anything below PuTong
                // other than -2 stays empty.
                switch ((int)it["Pri_Type"])
                {
                    case (int)MemberType.Daili:
                        it["usetypename"] = "代理";
                        break;
                    case -2:
                        it["usetypename"] = "平台费率";
                        break;
                    default:
                        if ((int)it["Pri_Type"] < (int)MemberType.vDaiLi && (int)it["Pri_Type"] >= (int)MemberType.PuTong)
                        {
                            it["usetypename"] = "会员";
                        }
                        else
                        {
                            if ((int)it["Pri_Type"] >= (int)MemberType.vDaiLi)
                            {
                                it["usetypename"] = "代理";
                            }
                        }
                        break;
                }
                // Enum.GetName returns null for a value with no MemberType member, so such rows
                // get no MerName.
                it["MerName"] = Enum.GetName(typeof(MemberType), (int)it["Pri_Type"]);
            }
            Repeater1.DataSource = dt;
            Repeater1.DataBind();


        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            string strmeg = "";
            // Each blank box appends one line to strmeg, and the save below runs only when every
            // box was filled.
            if (this.txtpay_name.Text == "")
            {
                strmeg += "Pay_name不能为空！\\n";
            }
            if (this.txtPay_100.Text == "")
            {
                strmeg += "Pay_100不能为空！\\n";
            }
            if (this.txtPay_101.Text == "")
            {
                strmeg += "Pay_101不能为空！\\n";
            }
            if (this.txtPay_102.Text == "")
            {
                strmeg += "Pay_102不能为空！\\n";
            }
            if (this.txtPay_103.Text == "")
            {
                strmeg += "Pay_103不能为空！\\n";
            }
            if (this.txtPay_104.Text == "")
            {
                strmeg += "Pay_104不能为空！\\n";
            }
            if (this.txtPay_105.Text == "")
            {
                strmeg += "Pay_105不能为空！\\n";
            }
            if (this.txtPay_106.Text == "")
            {
                strmeg += "Pay_106不能为空！\\n";
            }
            if (this.txtPay_107.Text == "")
            {
                strmeg += "Pay_107不能为空！\\n";
            }
            if (this.txtPay_108.Text == "")
            {
                strmeg += "Pay_108不能为空！\\n";
            }
            if (this.txtPay_109.Text == "")
            {
                strmeg += "Pay_109不能为空！\\n";
            }
            if (this.txtPay_110.Text == "")
            {
                strmeg += "Pay_110不能为空！\\n";
            }
            if (this.txtPay_111.Text == "")
            {
                strmeg += "Pay_111不能为空！\\n";
            }
            if (this.txtPay_112.Text == "")
            {
                strmeg += "Pay_112不能为空！\\n";
            }
            if (this.txtPay_113.Text == "")
            {
                strmeg += "Pay_113不能为空！\\n";
            }
            if (this.txtPay_300.Text == "")
            {
                strmeg += "Pay_300不能为空！\\n";
            }
            if (this.txtPay_114.Text == "")
            {
                strmeg += "Pay_114不能为空！\\n";
            }
            if (strmeg == "")
            {
                // Pri_Type is read from the query string, with 0 passed as the default.
                int Pri_Type = OKXRRequest.GetInt("Pri_Type", 0);
                string Pay_100 = Convert.ToString(Convert.ToDouble(this.txtPay_100.Text) / 100);
                string Pay_101 = Convert.ToString(Convert.ToDouble(this.txtPay_101.Text) / 100);
                string Pay_102 = Convert.ToString(Convert.ToDouble(this.txtPay_102.Text) / 100);
                string Pay_103 = Convert.ToString(Convert.ToDouble(this.txtPay_103.Text) / 100);
                string Pay_104 = Convert.ToString(Convert.ToDouble(this.txtPay_104.Text) / 100);
                string Pay_105 = Convert.ToString(Convert.ToDouble(this.txtPay_105.Text) / 100);
                string Pay_106 = Convert.ToString(Convert.ToDouble(this.txtPay_106.Text) / 100);
                string Pay_107 = Convert.ToString(Convert.ToDouble(this.txtPay_107.Text) / 100);
                string Pay_108 = Convert.ToString(Convert.ToDouble(this.txtPay_108.Text) / 100);
                string Pay_109 = Convert.ToString(Convert.ToDouble(this.txtPay_109.Text) / 100);
                string Pay_110 = Convert.ToString(Convert.ToDouble(this.txtPay_110.Text) / 100);
                string Pay_111 = Convert.ToString(Convert.ToDouble(this.txtPay_111.Text) / 100);
                string Pay_112 = Convert.ToString(Convert.ToDouble(this.txtPay_112.Text) / 100);
                string Pay_113 = Convert.ToString(Convert.ToDouble(this.txtPay_113.Text) / 100);
                string Pay_300 = Convert.ToString(Convert.ToDouble(this.txtPay_300.Text) / 100);
                string Pay_114 = Convert.ToString(Convert.ToDouble(this.txtPay_114.Text) / 100);


                // Update is given Pri_Type, every rate and the name; the name is the only field
                // trimmed.
                Pay_PriceFactory model = new Pay_PriceFactory();
                model.Pri_Type = Pri_Type;
                model.Pay_100 = Pay_100;
                model.Pay_101 = Pay_101;
                model.Pay_102 = Pay_102;
                model.Pay_103 = Pay_103;
                model.Pay_104 = Pay_104;
                model.Pay_105 = Pay_105;
                model.Pay_106 = Pay_106;
                model.Pay_107 = Pay_107;
                model.Pay_108 = Pay_108;
                model.Pay_109 = Pay_109;
                model.Pay_110 = Pay_110;
                model.Pay_111 = Pay_111;
                model.Pay_112 = Pay_112;
                model.Pay_113 = Pay_113;
                model.Pay_300 = Pay_300;
                model.Pay_114 = Pay_114;
                model.Pay_Name = this.txtpay_name.Text.Trim();
             
                model.Update();
                MessageObject.Show("保存成功");
                // Redirecting with the same Pri_Type brings back the saved values through ShowInfo
                // on the next GET while the session password still matches.
                Response.Redirect("Pay_PriceMan.aspx?Pri_Type=" + Pri_Type);
           }
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            // The typed password is compared with the OperationPwd app setting; on a match it is
            // kept in the session, which this page and EditPayKey check later.
            if (ConfigurationManager.AppSettings["OperationPwd"].Equals(TextBox2.Text))
            {
                // Swaps the panels on this postback; ShowInfo is not called here, so the boxes are
                // filled only on a GET that carries Pri_Type.
                Session["OperationPwd"] = TextBox2.Text;
                panel1.Visible = false;
                panel2.Visible = true;
            }
            else
            {
                // On a mismatch the session is left unchanged and only the label text is set.
                Label1.Text = "密码输入有误";
            }
        }
        /// <summary>
        /// Reads the record chosen by the Pri_Type query value; it is called only from Page_Load on
        /// a first GET with a matching session password.
        /// </summary>
        private void ShowInfo()
        {
            Pay_PriceFactory model = new Pay_PriceFactory();
            // Stored values are strings holding fractions, and multiplying by 100 shows them as
            // percentages: "0.5" appears as 50.
            model.GetModel(OKXRRequest.GetInt("Pri_Type", 0));
            txtpay_name.Text = model.Pay_Name;
            txtPay_100.Text = Convert.ToString(Convert.ToDouble(model.Pay_100) * 100);
            txtPay_101.Text = Convert.ToString(Convert.ToDouble(model.Pay_101) * 100);
            txtPay_102.Text = Convert.ToString(Convert.ToDouble(model.Pay_102) * 100);
            txtPay_103.Text = Convert.ToString(Convert.ToDouble(model.Pay_103) * 100);
            txtPay_104.Text = Convert.ToString(Convert.ToDouble(model.Pay_104) * 100);
            txtPay_105.Text = Convert.ToString(Convert.ToDouble(model.Pay_105) * 100);
            txtPay_106.Text = Convert.ToString(Convert.ToDouble(model.Pay_106) * 100);
            txtPay_107.Text = Convert.ToString(Convert.ToDouble(model.Pay_107) * 100);
            txtPay_108.Text = Convert.ToString(Convert.ToDouble(model.Pay_108) * 100);
            txtPay_109.Text = Convert.ToString(Convert.ToDouble(model.Pay_109) * 100);
            txtPay_110.Text = Convert.ToString(Convert.ToDouble(model.Pay_110) * 100);
            txtPay_111.Text = Convert.ToString(Convert.ToDouble(model.Pay_111) * 100);
            txtPay_112.Text = Convert.ToString(Convert.ToDouble(model.Pay_112) * 100);
            txtPay_113.Text = Convert.ToString(Convert.ToDouble(model.Pay_113) * 100);
            txtPay_300.Text = Convert.ToString(Convert.ToDouble(model.Pay_300) * 100);
            txtPay_114.Text = Convert.ToString(Convert.ToDouble(model.Pay_114) * 100);
        }
    }
}

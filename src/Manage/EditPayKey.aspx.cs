/*
 * Shows and saves one payment key record, picked by the ID query value, for an administrator who
 * has already entered the operation password on Pay_PriceMan, which stores it in
 * Session["OperationPwd"]. The first GET loads the record through PayKeyFactory.GetModel into the
 * text boxes and adjusts which sections show. Button1_Click writes the boxes back through Update.
 * Both paths compare the session value with the OperationPwd app setting.
 */
using System;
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
    public class EditPayKey : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtPayID;
        protected TextBox txtPayKey;
        protected HtmlGenericControl payUsername;
        protected TextBox txtPayName;
        protected HtmlGenericControl payCard;
        protected TextBox txtCard;
        protected HtmlGenericControl payBank;
        protected TextBox txtBank;
        protected HtmlGenericControl paySMS;
        protected TextBox txtSMS;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 加密验证
            // When PayTimeout returns false, the alert script is written and the rest of Page_Load
            // is skipped, including the admin check.
            if (!Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }
            #endregion
            Admin.chkAdmin(new int[] { 0 });
            if (!IsPostBack)
            {
                // A missing OperationPwd app setting makes ToString throw a NullReferenceException
                // here.
                string OperationPwd = ConfigurationManager.AppSettings["OperationPwd"].ToString();
                if (Session["OperationPwd"] == (object)OperationPwd)
                {
                    Response.Write("接口不正确!");
                    Response.End();
                }
                // A missing or non-positive ID, or a session value that differs from the setting,
                // ends the response with an error text.
                if (OKXRRequest.GetInt("ID",0) <= 0 || !OperationPwd.Equals(Session["OperationPwd"]))
                {
                    Response.Write("接口不正确!");
                    Response.End();
                }
                else
                {
                    PayKeyFactory Paykey = new PayKeyFactory();
                    Paykey.ptype = OKXRRequest.GetInt("ID", 0);
                    Paykey.GetModel();
                    this.txtPayID.Text = Paykey.puserid;
                    this.txtPayKey.Text = Paykey.puserkey;
                    this.txtPayName.Text = Paykey.pusername;
                    this.txtBank.Text = Paykey.postBankUrl;
                    this.txtCard.Text = Paykey.postCardUrl;
                    this.txtSMS.Text = Paykey.postSmsUrl;
                    // Types 100 and 101 show the user name section and hide bank and card; type
                    // 300 hides SMS and shows card; other types keep the markup's visibility.
                    if (Paykey.ptype == 100 || Paykey.ptype == 101)
                    {
                        this.payUsername.Visible = true;
                        this.payBank.Visible = false;
                        this.payCard.Visible = false;
                    }
                    if (Paykey.ptype == 300)
                    {
                        this.paySMS.Visible = false;
                        this.payCard.Visible = true;
                    }
                    
                }
                

            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string OperationPwd = ConfigurationManager.AppSettings["OperationPwd"].ToString();
            // Without a matching session password, the click saves nothing and shows no message.
            if (Session["OperationPwd"] != null && OperationPwd.Equals(Session["OperationPwd"]))
            {
                PayKeyFactory Paykey = new PayKeyFactory();
                // The ID comes from the query string again, which a postback to the same URL still
                // carries, so the same record is updated.
                Paykey.ptype = OKXRRequest.GetInt("ID", 0);
                Paykey.puserid = this.txtPayID.Text;
                Paykey.puserkey = this.txtPayKey.Text;
                Paykey.pusername = this.txtPayName.Text;
                Paykey.postBankUrl = this.txtBank.Text;
                Paykey.postCardUrl = this.txtCard.Text;
                Paykey.postSmsUrl = this.txtSMS.Text;
                Paykey.Update();
                MessageObject.Show("更新成功!");
                return;
            }

        }
    }
}

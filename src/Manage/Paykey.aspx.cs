/*
 * Admin page that checks a license key typed into txtkey and stores it. Encrypt.Getdekeystring
 * turns the key into 'host,expiry' text. The key is refused if the expiry has passed or if the
 * request host doesn't contain the host part; otherwise the raw key is written to the PayKey
 * config element. Any exception, such as a malformed key or date, shows one general message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;
namespace WebPay.Manage
{
    public class Paykey : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected TextBox txtkey;
        protected Button btnkey;
        protected Label Label1;
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(9);
        }
        protected void btnkey_Click(object sender, EventArgs e)
        {
            try
            {
                string decodestr = Encrypt.Getdekeystring(this.txtkey.Text.Trim());
                   
                DateTime time = DateTime.Now;
                DateTime dt = DateTime.Parse(decodestr.Split(',')[1]);
                if (DateTime.Compare(time, dt) > 0)
                {
                    Label1.Text = "此授权码已过期。";


                }
                else
                {
                    string checkurl = decodestr.Split(',')[0];
                    // This is a substring test on the lower-cased request host, so it passes when
                    // the host contains the key's host part anywhere; checkurl itself is not
                    // lower-cased.
                    if (OKXRRequest.GetHost().ToLower().IndexOf(checkurl) == -1)
                    {
                        Label1.Text = "此授权码属于"+decodestr.Split(',')[0]+",不属于您的网站。";


                    }
                    else
                    {
                        string s = new config().modifyElement("PayKey", txtkey.Text.Trim());
                        // modifyElement reports by message; only text starting with the success
                        // marker counts as saved, and any other text is shown as it is.
                        if (s.StartsWith("修改成功！"))
                        {
                            Label1.Text = "授权成功，" + decodestr.Split(',')[0] + "的授权到期时间为：" + decodestr.Split(',')[1];
                        }
                        else
                        {
                            Label1.Text = s;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Label1.Text = "授权码不正确，请向官方索取正确授权码。";
            }
            
        }
    }
}

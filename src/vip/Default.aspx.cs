/*
 * Lookup page that sends a non-empty, URL-encoded username to myvip.aspx along with the sid from
 * the current query string; an empty name shows an alert instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using OKXR.Common;
using OKXR.Utils;

using System.Data.SqlClient;

using AdUnion.Web;

namespace WebPay.vip
{
    /// <summary>
    /// Default 的摘要说明。
    /// </summary>
    public class Default : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtusername;
        protected Button Button1;

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The name is trimmed first, so input made only of whitespace counts as empty.
            if (this.txtusername.Text.Trim() != "")
            {
                // sid falls back to 0 when absent; for example, sid=7 and name "a b" give
                // myvip.aspx?sid=7&username=a+b.
                Response.Redirect("myvip.aspx?sid=" + OKXRRequest.GetInt("sid", 0) + "&username=" + HttpUtility.UrlEncode(this.txtusername.Text.Trim()));
            }
            else
            {
                MessageObject.Show("用户名不能为空！");
            }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (!IsPostBack)
            {
                if (OKXRRequest.GetInt("sid", 0) > 0)
                {
                }
            }
        }
    }
}

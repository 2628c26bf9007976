/*
 * Management page that shows how many entries the ASP.NET application cache holds and empties it
 * on request. Page_Load runs the Admin.chkAdmin check first and fills the count label only on the
 * first GET. The button handler removes each key it enumerates and then shows the new count.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay.Manage
{
    public class SetCahce : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label CacheCountLabel;
        protected Button Button1;
        protected Label Label1;
        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.Admin.chkAdmin(0);
            if (!IsPostBack)
            {
                CacheCountLabel.Text = Cache.Count.ToString();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            System.Collections.IDictionaryEnumerator CacheEnum = Cache.GetEnumerator();
            while (CacheEnum.MoveNext())
            {
                Cache.Remove(CacheEnum.Key.ToString());
            }
            CacheCountLabel.Text = Cache.Count.ToString();
        }
    }
}

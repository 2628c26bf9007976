/*
 * Admin form that creates an ad record from the posted name, description and link and ties it to
 * the advertiser id in the request. After the record is added, it stores the uploaded picture and
 * returns to the list. Page load runs the admin check first.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.Manage.Ads
{
    /// <summary>
    /// AddAd 的摘要说明。
    /// </summary>
    public class AddAd : System.Web.UI.Page
    {
        protected HtmlLink css;
        protected HtmlForm form1;
        protected TextBox AdsNameBox;
        protected TextBox DescriptionBox;
        protected TextBox HrefBox;
        protected Button Button2;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Admin.chkAdmin(0);
        }


        protected void Button2_Click(object sender, System.EventArgs e)
        {
            AdsInfo ai = new AdsInfo();
            ai.AdsName = this.AdsNameBox.Text.Trim();
            ai.Description = this.DescriptionBox.Text.Trim();
            ai.Href = this.HrefBox.Text.Trim().ToLower();
            // The advertiser id comes from the request rather than a form field, and falls back to
            // 0 when it is absent.
            ai.AdvertisersId = OKXRRequest.GetInt("AdvertisersId", 0);
            ai.AddTime = DateTime.Now;

            ai.ID = AdsFactory.Add(ai);

            // The picture is saved from the "postfile" upload field and the page redirects only
            // when Add returns a positive id; otherwise the form stays on screen.
            if (ai.ID > 0)
            {
                AdsPicFactory.SaveAdsPic(ai.ID, "postfile");
                Response.Redirect("List.aspx");
            }
        }
    }
}

/*
 * Admin page for editing one ad, chosen by the AdsId query value. On first load it checks admin
 * rights, fetches the ad through AdsFactory, fills the text boxes and builds checklist, raw
 * checkbox HTML for every SiteType value with the ad's stored target types ticked. On postback
 * Button2_Click reloads the ad and copies the trimmed form values onto it. It takes the ticked
 * TargetType boxes straight from the posted form, saves through AdsFactory.Update and sends the
 * browser to List.aspx by script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using AdUnion.Web;
using System.Collections.Generic;

namespace WebPay.Manage.Ads
{
    public class EditAds : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox AdsNameBox;
        protected TextBox DescriptionBox;
        protected TextBox PricesBox;
        protected TextBox HrefBox;
        protected Button Button2;
        /// <summary>
        /// HTML written out by the markup; it stays empty unless a valid ad is loaded on the first
        /// request.
        /// </summary>
        protected string checklist = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0);
            if (!IsPostBack && Request.QueryString["AdsId"] != null)
            {
                int AdsId = 0;
                // A missing or non-numeric AdsId leaves AdsId at 0, so nothing is loaded.
                int.TryParse(Request.QueryString["AdsId"], out AdsId);
                if (AdsId > 0)
                {
                    AdsInfo info = AdsFactory.GetInfo(AdsId);
                    if (info.ID > 0)
                    {
                       

                        AdsNameBox.Text = info.AdsName;
                        DescriptionBox.Text = info.Description;
                        PricesBox.Text = info.Prices.ToString();
                        HrefBox.Text = info.Href;
                        foreach (int st in Enum.GetValues(typeof(SiteType)))
                        {
                            // TargetType holds enum numbers joined by commas, so "1,3" ticks the
                            // boxes for values 1 and 3; each value is matched by its number as
                            // text.
                            string[] targetTypes = info.TargetType.Split(',');
                            if (Array.IndexOf<string>(targetTypes, st.ToString()) > -1)
                                checklist += "<input id=\"TargetType_" + st.ToString() + "\" type=\"checkbox\" checked=\"checked\" name=\"TargetType\" value=\"" + st.ToString() + "\" /><label for=\"TargetType_" + st.ToString() + "\">" + Enum.GetName(typeof(SiteType), st) + "</label>";
                            else
                                checklist += "<input id=\"TargetType_" + st.ToString() + "\" type=\"checkbox\" name=\"TargetType\" value=\"" + st.ToString() + "\" /><label for=\"TargetType_" + st.ToString() + "\">" + Enum.GetName(typeof(SiteType), st) + "</label>";
                            // A line break follows the box for value 7, splitting the list into
                            // two rows.
                            if (st == 7)
                            {
                                checklist += "<br />";
                            }
                        }
                    }
                }
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["AdsId"] != null)
            {
                int AdsId = 0;
                int.TryParse(Request.QueryString["AdsId"], out AdsId);
                if (AdsId > 0)
                {
                    AdsInfo info = AdsFactory.GetInfo(AdsId);
                    // The record is overwritten only when the loaded id matches the requested one.
                    if (info.ID == AdsId)
                    {
                        info.AdsName = AdsNameBox.Text.Trim();
                        info.Description = DescriptionBox.Text.Trim();
                        // An empty or non-numeric price is refused and the form is shown again.
                        decimal prices;
                        if (!decimal.TryParse(PricesBox.Text.Trim(), out prices))
                        {
                            Response.Write("<script>alert('单价格式不正确！');history.back();</script>");
                            return;
                        }
                        info.Prices = prices;
                        info.Href = HrefBox.Text.Trim().ToLower();
                        // Checkboxes sharing one name post as a single comma-joined value, which
                        // matches the stored format; with none ticked an empty string is stored.
                        info.TargetType = Request.Form["TargetType"] ?? string.Empty;
                        // When Update returns false, nothing is written to the response.
                        if (AdsFactory.Update(info))
                        {
                            Response.Write("<script>alert('修改成功！');location.href='List.aspx';</script>");
                        }
                    }
                }
            }
        }
    }
}

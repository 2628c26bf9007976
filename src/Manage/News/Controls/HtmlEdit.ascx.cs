/*
 * A user control that wraps an HTML text area for editing news. GetContent returns the area's
 * value passed through GetHtmlEditReplace, and its setter writes the value back unchanged.
 * Page_Load turns off response caching on the first load.
 */
namespace WebPay.Manage.News.Controls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class HtmlEdit : UserControl
    {
        protected HtmlTextArea content;

        public void GetControl(Wizard ctrl)
        {
        }

        /// <summary>
        /// Swaps ASCII commas and percent signs for their full-width forms and removes every
        /// "script" and ".js"; for example "a,b%" becomes "a，b％". A null str throws.
        /// </summary>
        public static string GetHtmlEditReplace(string str)
        {
            return str.Replace(",", "，").Replace("%", "％").Replace("script", "").Replace(".js", "");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                base.Response.Expires = 0;
                base.Response.Cache.SetNoStore();
                base.Response.AppendHeader("Pragma", "no-cache");
            }
        }

        public void SetControl(Control ctrl)
        {
        }

        public string GetContent
        {
            get
            {
                return GetHtmlEditReplace(this.content.Value);
            }
            set
            {
                this.content.Value = value;
            }
        }
    }
}

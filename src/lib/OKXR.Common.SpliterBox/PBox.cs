using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace OKXR.Common.SpliterBox
{
    /// <summary>
    /// Pager control: shows "共N条 第x/y页" and first/previous/next/last links that post back; a click sets
    /// CurrentPage (from 0) and raises Click, which the page wires to its Spliter_Click to bind that page.
    /// </summary>
    public class PBox : WebControl, IPostBackEventHandler
    {
        public event EventHandler Click;

        public int CurrentPage
        {
            get { return ViewState["CurrentPage"] == null ? 0 : (int)ViewState["CurrentPage"]; }
            set { ViewState["CurrentPage"] = value; }
        }

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 20 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int Total
        {
            get { return ViewState["Total"] == null ? 0 : (int)ViewState["Total"]; }
            set { ViewState["Total"] = value; }
        }

        /// <summary>Extra text shown before the links.</summary>
        public string Text
        {
            get { return ViewState["Text"] as string ?? ""; }
            set { ViewState["Text"] = value; }
        }

        /// <summary>Forgets the total and the text before a new binding; the current page stays.</summary>
        public void Clear()
        {
            Total = 0;
            Text = "";
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPage = int.Parse(eventArgument);
            if (Click != null) Click(this, EventArgs.Empty);
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pages = Math.Max(1, (Total + PageSize - 1) / PageSize);
            int page = Math.Min(CurrentPage, pages - 1);
            writer.Write(Text + " 共" + Total + "条 第" + (page + 1) + "/" + pages + "页 ");
            if (page > 0)
                writer.Write(Link(0, "首页") + Link(page - 1, "上一页"));
            if (page < pages - 1)
                writer.Write(Link(page + 1, "下一页") + Link(pages - 1, "尾页"));
        }

        string Link(int page, string text)
        {
            return "<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()) + "\">" + text + "</a> ";
        }
    }
}

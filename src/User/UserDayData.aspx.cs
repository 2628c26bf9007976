/*
 * Shows daily data for the UserId inherited from UserBasePage in a pageable, sortable grid. After
 * the first load, each handler parses the two date boxes and calls DayData.GetDayData again, so
 * nothing is kept between requests.
 */
using System;
using System.Web;
using WebPay;
using AdUnion.Web;
using OKXR.Common;
using System.Data;

namespace WebPay.User
{
    public partial class UserDayData : UserBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both boxes show today, but the first binding runs from six days before now up to
                // now. A later button query uses the boxes' values instead.
                this.StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                GridView2.DataSource = DayData.GetDayData(DateTime.Now.AddDays(-6), DateTime.Now, UserId);
                GridView2.DataBind();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DateTime start, end;
            // If either box fails to parse, a message is shown and the grid keeps its previous
            // binding.
            if (!DateTime.TryParse(this.StimeBox.Text.Trim(), out start) || !DateTime.TryParse(this.EtimeBox.Text.Trim(), out end))
            {
                OKXR.Utils.MessageObject.Show("请输入正确的日期！");
                return;
            }
            DataTable model = null;
            model = DayData.GetDayData(start, end, UserId);
            this.GridView2.DataSource = model;
            this.GridView2.DataBind();
        }

        protected void GridView2_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            this.GridView2.PageIndex = e.NewPageIndex;
            // Paging rebinds through Button1_Click, which does not apply a sort set in
            // GridView2_Sorting.
            Button1_Click(sender, e);
        }

        protected void GridView2_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
        {
            DateTime start, end;
            if (!DateTime.TryParse(this.StimeBox.Text.Trim(), out start) || !DateTime.TryParse(this.EtimeBox.Text.Trim(), out end))
            {
                OKXR.Utils.MessageObject.Show("请输入正确的日期！");
                return;
            }
            DataView view = DayData.GetDayData(start, end, UserId).DefaultView;
            view.Sort = e.SortExpression;
            this.GridView2.DataSource = view;
            this.GridView2.DataBind();
        }
    }
}

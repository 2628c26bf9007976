/*
 * Lists messages sent for the current user through TCPserver.Getsendmsg, filtered by division and
 * date range, 40 per page. The first load fills ChannelList with the user's divisions after a "0"
 * placeholder, sets both dates to today and binds. The search button and the pager rebind with the
 * current filters.
 */
namespace WebPay.User
{
    using AdUnion.Web;
    using OKXR.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class SendMsg_list : UserBasePage
    {
        protected HtmlForm form1;
        protected DropDownList ChannelList;
        protected TextBox StimeBox;
        protected TextBox EtimeBox;
        protected Button Button1;
        protected Repeater Repeater1;
        protected OKXR.Common.SpliterBox.PBox PBox1;

        private void BindData()
        {
            this.PBox1.Clear();
            int total = 0;
            // The placeholder passes 0 as the division id.
            int mdId = int.Parse(this.ChannelList.SelectedValue);
            DateTime StartTime, EndTime;
            // If either date fails to parse, a message is shown and the repeater keeps its
            // previous data.
            if (!DateTime.TryParse(this.StimeBox.Text.Trim(), out StartTime) || !DateTime.TryParse(this.EtimeBox.Text.Trim(), out EndTime))
            {
                OKXR.Utils.MessageObject.Show("请输入正确的日期！");
                return;
            }
            // The end moves forward one day so the chosen end date is fully covered. With both
            // boxes on the same day, the range runs from that midnight to the next.
            EndTime = EndTime.AddDays(1.0);
            // total comes back by ref and sets the pager's count.
            DataTable list = TCPserver.Getsendmsg(base.UserId, mdId, this.PBox1.CurrentPage, 40, StartTime, EndTime, ref total);
            this.PBox1.Total = total;
            this.Repeater1.DataSource = list.DefaultView;
            this.Repeater1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                DataTable divisions = MirDivisionFactory.GetMDbyGmid(base.UserId);
                this.ChannelList.Items.Add(new ListItem("选择分区", "0"));
                foreach (DataRow row in divisions.Rows)
                {
                    this.ChannelList.Items.Add(new ListItem(row["MD_Name"].ToString(), row["MD_ID"].ToString()));
                }
                this.StimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.EtimeBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.BindData();
            }
        }

        protected void Spliter_Click(object sender, EventArgs e)
        {
            this.BindData();
        }
    }
}

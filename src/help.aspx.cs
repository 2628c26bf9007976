/*
 * Help-centre listing page: on first load it shows the help-centre news type's name and binds that
 * type's items from NewsFactory.GetNewsList to Repeater1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AdUnion.Web;

namespace WebPay
{
    public class help : System.Web.UI.Page
    {
        protected Label lbtypename;
        protected Repeater Repeater1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bindview((int)newsType.帮助中心);
            }
        }
        private void bindview(int newstype)
        {
            // Type 0 stands for all news; any other value is shown as its newsType enum name.
            if (newstype == 0)
                lbtypename.Text = "所有新闻";
            else
                lbtypename.Text = Enum.GetName(typeof(newsType), newstype);
            DataTable dt = NewsFactory.GetNewsList(newstype, 40, 0);
            dt.Columns.Add("typename");
            foreach (DataRow dr in dt.Rows)
            {
                // Each row gets a typename column with the newsType name of its code; a code the
                // enum lacks yields null.
                dr["typename"] = Enum.GetName(typeof(newsType), dr["newstype"]);
            }
            Repeater1.DataSource = dt.DefaultView;
            Repeater1.DataBind();
        }
    }
}

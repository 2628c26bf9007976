/*
 * Renders a news list by having HtmlList.LoadTemplate use the ID query value (default 3) and the
 * page number from page (default 1).
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebPay.App_Code;
namespace WebPay
{
    public partial class News_List : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HtmlList list = new HtmlList();
            list.LoadTemplate(OKXR.Utils.request.GetInt("ID", 3).ToString(), OKXR.Utils.request.GetInt("page", 1));
        }
    }
}

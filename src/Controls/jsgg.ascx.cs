using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;

namespace WebPay.Controls
{
    public class jsgg : System.Web.UI.UserControl
    {
        protected Repeater Repeater1;

        protected void Page_Load(object sender, EventArgs e)
        {
            BindNews();
        }
        private void BindNews()
    {
        DefaultCacheStrategy oDefaultCacheStrategy = new DefaultCacheStrategy();
        System.Data.DataTable objList = null;
        
        if (oDefaultCacheStrategy.RetrieveObject("newlist" + 5) != null)
        {
            objList = oDefaultCacheStrategy.RetrieveObject("newlist" + 5) as System.Data.DataTable;
        }
        else
        {
            string selectAutoNewsQuery = string.Format("SELECT TOP 6 newsid,newstitle,isred,AddTime FROM [News] WHERE newstype={0} ORDER BY istop desc,newsid desc", 5);
            objList = Database.ExecuteDataset(System.Data.CommandType.Text, selectAutoNewsQuery).Tables[0];
            oDefaultCacheStrategy.AddObject("newlist" + 5, objList);
        }
        foreach (DataRow row in objList.Rows)
        {
            row["newstitle"] = Utils.CutString(row["newstitle"].ToString(), 0, 22);
        }
            Repeater1.DataSource = objList.DefaultView;
            Repeater1.DataBind();

    }
    }
}

/*
 * Admin page that lists ads with optional filters and carries out status toggles and deletes
 * requested through the query string. Page_Load runs the admin check first. On a first GET it
 * applies any cmd/ID action, then fills the three filter dropdowns from their enums and binds the
 * grid. Each dropdown starts with a "999" entry that means no filter. BindData rebuilds the SQL
 * from the current control values on every call, so the search button and paging both re-query
 * instead of keeping data between requests.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using OKXR.Common;

namespace WebPay.Manage.Ads
{
    public partial class List : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            AdUnion.Web.Admin.chkAdmin(0);

            // An action runs only on a non-postback request that carries both cmd and ID and
            // passes OKXRRequest.IsFromThisSite(). It runs before the grid is bound, so the
            // listing already shows its result.
            if (!IsPostBack && Request.QueryString["cmd"] != null && Request.QueryString["ID"] != null && OKXRRequest.IsFromThisSite())
            {
                // ID must be an integer string, since int.Parse throws otherwise.
                int ID = int.Parse(Request.QueryString["ID"]);
                AdUnion.Web.AdsInfo adsinfo = AdUnion.Web.AdsFactory.GetInfo(ID);
                // 审核 moves to 下架, and 下架 and 上架 swap, so an ad at 下架 becomes 上架. Any other status
                // stays as it is, but the record is still written back.
                if (Request.QueryString["cmd"] == "status")
                {
                    if (adsinfo.AdsStatus == AdUnion.Web.AdsStatusEnum.审核)
                        adsinfo.AdsStatus = AdUnion.Web.AdsStatusEnum.下架;
                    else if (adsinfo.AdsStatus == AdUnion.Web.AdsStatusEnum.下架)
                        adsinfo.AdsStatus = AdUnion.Web.AdsStatusEnum.上架;
                    else if (adsinfo.AdsStatus == AdUnion.Web.AdsStatusEnum.上架)
                        adsinfo.AdsStatus = AdUnion.Web.AdsStatusEnum.下架;
                    AdUnion.Web.AdsFactory.Update(adsinfo);
                }
                else if (Request.QueryString["cmd"] == "del")
                {
                    AdUnion.Web.AdsFactory.DelAds(ID);
                }
            }
            if (!IsPostBack)
            {
                // BindData compares against this 999 value to skip a filter, so no real enum value
                // may equal 999.
                AdsStatusList.Items.Add(new ListItem("—不限—", "999"));
                // Each item's value is the member's number, which BindData pastes straight into
                // the WHERE clause.
                foreach (int i in Enum.GetValues(typeof(AdUnion.Web.AdsStatusEnum)))
                {
                    AdsStatusList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.AdsStatusEnum), i), i.ToString()));
                }
                
                
                //广告类型
                AdsTypeList.Items.Add(new ListItem("—不限—", "999"));
                foreach(int i in Enum.GetValues(typeof(AdUnion.Web.AdsTypeEnum)))
                {
                    AdsTypeList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.AdsTypeEnum), i), i.ToString()));

                }
               
                //展示样式
                ShowStyleList.Items.Add(new ListItem("—不限—", "999"));
                foreach(int i in Enum.GetValues(typeof(AdUnion.Web.ShowStyleEnum)))
                {
                    ShowStyleList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.ShowStyleEnum), i), i.ToString()));
                }
                BindData();
            }
        }
        private void BindData()
        {
           
            // WHERE 1=1 lets every optional condition be appended the same way, with a leading
            // AND.
            string sql = "SELECT * FROM Ads WHERE 1=1 ";
            if (AdsStatusList.SelectedValue != "999")
            {
                sql = sql + " AND AdsStatus=" + AdsStatusList.SelectedValue;
            }
            if(AdsTypeList.SelectedValue!="999")
            {
                sql = sql + " AND AdsType=" + AdsTypeList.SelectedValue;
            }
            if(ShowStyleList.SelectedValue!="999")
            {
                sql = sql + " AND ShowStyle=" + ShowStyleList.SelectedValue;
            }
            // Applies only when a search column is chosen and the trimmed keyword is non-empty.
            // The selected value is used as the column name, and single quotes are doubled, so
            // O'Brien becomes LIKE '%O''Brien%'.
            if (SeachType.SelectedValue != "999" && KeyWords.Text.Trim() != "")
            {
                sql = sql + " AND " + SeachType.SelectedValue + " LIKE '%" + KeyWords.Text.Trim().Replace("'", "''") + "%'";
            }
            sql = sql + " ORDER BY ID DESC";
            DataTable datatable = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            datatable.Columns.Add("AdsTypeName");
            datatable.Columns.Add("ShowStyleName");
            datatable.Columns.Add("StatusText");
            foreach (DataRow dr in datatable.Rows)
            {
                // Statuses 0, 1 and 2 get text, and 0 and 2 are wrapped in coloured font tags. Any
                // other value leaves StatusText empty.
                switch (int.Parse(dr["AdsStatus"].ToString()))
                {
                    case 0:
                        dr["StatusText"] = "<font color=\"green\">审核</font>";
                        break;
                    case 1:
                        dr["StatusText"] = "下架";
                        break;
                    case 2:
                        dr["StatusText"] = "<font color=\"red\">上架</font>";
                        break;
                }
               
                // AdsType and ShowStyle must come back as byte values, because unboxing with
                // (byte) throws InvalidCastException for any other type.
                dr["AdsTypeName"] = Enum.GetName(typeof(AdUnion.Web.AdsTypeEnum), (int)(byte)dr["AdsType"]);
                dr["ShowStyleName"] = Enum.GetName(typeof(AdUnion.Web.ShowStyleEnum), (int)(byte)dr["ShowStyle"]);
            }
            GridView1.DataSource = datatable.DefaultView;
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            BindData();

        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index is stored before rebinding, because the data is queried again on each
            // request.
            GridView1.PageIndex = e.NewPageIndex;
            BindData();
        }
        }
}

/*
 * Admin page for payout records. It lists PayList entries joined with their ADUser payee details,
 * exports checked entries as a semicolon-separated text file, and marks checked entries as
 * settled. If Encrypt.PayTimeout() returns false, Page_Load writes an alert script and stops
 * before the admin check. Otherwise a first load fills the status dropdown and preselects 结算成功
 * when a Status parameter is present, or 审核通过 when it is not. Both bulk actions read the checked
 * IDs from the posted ischecked field as a comma-separated list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AdUnion.Web;
using OKXR.Common;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

namespace WebPay.Manage
{
    public partial class PayMoney : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!AdUnion.Web.Encrypt.PayTimeout())
            {
                Response.Write("<script>alert('该网站授权已到期！');window.location='/';</script>");
                return;
            }

            Admin.chkAdmin(1);
            if (!IsPostBack)
            {
               
                //结算状态
                StatusList.Items.Add(new ListItem("—不限—", "999"));
                foreach (int i in Enum.GetValues(typeof(AdUnion.Web.PayStatus)))
                {
                    StatusList.Items.Add(new ListItem(Enum.GetName(typeof(AdUnion.Web.PayStatus), i), i.ToString()));
                }
                string PayWhere = string.Empty;
                if (Request["Status"] != null)
                {
                    // Any Status value selects 结算成功. FindByText finds the item because the items
                    // were just built from the enum names.
                    StatusList.Items.FindByText(AdUnion.Web.PayStatus.结算成功.ToString()).Selected = true;
                    PayWhere = " AND P.Status=" + (int)AdUnion.Web.PayStatus.结算成功;
                }
                else
                {
                    StatusList.Items.FindByText(AdUnion.Web.PayStatus.审核通过.ToString()).Selected = true;
                    PayWhere = " AND P.Status=" + (int)AdUnion.Web.PayStatus.审核通过;
                }
                // BindData also appends the dropdown's selected status, so on first load the same
                // condition appears twice and selects the same rows.
                BindData(PayWhere);
            }
        }
        private void BindData(string sqlwhere)
        {
            if (StatusList.SelectedValue != "999")
            {
                sqlwhere = sqlwhere + " AND P.Status=" + StatusList.SelectedValue;
            }
            if (SeachType.SelectedValue != "999" && KeyWords.Text.Trim() != "")
            {
                try
                {
                    // For a non-numeric keyword, int.Parse throws and the empty catch swallows it,
                    // so the keyword filter is skipped. A number is appended as P.<selected
                    // column> = number.
                    int ID = int.Parse(KeyWords.Text.Trim());

                    sqlwhere = sqlwhere + " AND P." + SeachType.SelectedValue + " = " + ID;
                }
                catch
                {

                }
             
            }
            string sqlstr = "SELECT A.UserName, A.PayeeName,A.Account,P.ID, P.Uid, P.Money, P.Status, P.AddTime, P.Tax, P.Charges FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 ";
            if (sqlwhere.Trim() != "")
            {
                sqlstr = sqlstr + sqlwhere;
            }
            sqlstr = sqlstr + " ORDER BY P.ID DESC";
            DataTable datatable = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sqlstr).Tables[0];
            datatable.Columns.Add("StatusText");
            foreach (DataRow dr in datatable.Rows)
            {
                // Status is unboxed as int. 审核通过 rows get a PayMoneyInfo.aspx link for their ID
                // instead of coloured text, and statuses outside these four leave StatusText
                // empty.
                if ((int)dr["Status"] == (int)AdUnion.Web.PayStatus.等待审核)
                {
                    dr["StatusText"] = "<font color='#66CC00'>" + Enum.GetName(typeof(AdUnion.Web.PayStatus), dr["Status"]) + "</font>";
                }
                else if ((int)dr["Status"] == (int)AdUnion.Web.PayStatus.审核未通过)
                {
                    dr["StatusText"] = "<font color='red'>" + Enum.GetName(typeof(AdUnion.Web.PayStatus), dr["Status"]) + "</font>";
                }
                else if ((int)dr["Status"] == (int)AdUnion.Web.PayStatus.审核通过)
                {
                    dr["StatusText"] = "<a href=\"PayMoneyInfo.aspx?ID=" + dr["ID"].ToString() + "\">进行支付</a>";
                }
                else if ((int)dr["Status"] == (int)AdUnion.Web.PayStatus.结算成功)
                {
                    dr["StatusText"] = "<font color='blue'>" + Enum.GetName(typeof(AdUnion.Web.PayStatus), dr["Status"]) + "</font>";
                }
            }
            Repeater1.DataSource = datatable.DefaultView;
            Repeater1.DataBind();

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // An empty string leaves only the dropdown and keyword filters in force.
            BindData("");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
        	string value = Request.Form["ischecked"];
        	switch(value){
        		case null:
        		case "":
        			return;
        	}
        	var ids = new List<string>();
        	// Each part is trimmed, kept only if it parses as an int, and re-rendered from that
        	// int. For example, "3, x,7" yields IN (3,7).
        	foreach (var s in value.Split(','))
        	{
        		int id;
        		if (int.TryParse(s.Trim(), out id))
        			ids.Add(id.ToString());
        	}
        	if (ids.Count == 0)
        		return;
	        // Among the chosen IDs, only rows with P.Status = 1 are exported.
	        string sqlstr = "SELECT P.ID,A.UserName,A.PayeeName,A.Account,A.PayeeBank,A.LinkMan,A.Email,P.Money FROM ADUser AS A INNER JOIN PayList AS P ON A.ID = P.Uid WHERE 1=1 and P.Status = 1 and P.ID in (" + string.Join(",", ids) + ") ORDER BY P.ID DESC" ;
	        var sb=new StringBuilder();
            sb.Append("批次号;订单号;银行帐户名;银行帐号;开户银行;开户银行所在省;开户银行所在市;结算金额");
            sb.Append("\r\n");
            DataTable datatable = OKXR.Common.Database.ExecuteDataset(CommandType.Text, sqlstr).Tables[0];

			foreach (DataRow dr in datatable.Rows)
			{
                // Fields follow the header order: UserName fills the first field, and "--" fills
                // both the province and city fields.
                sb.Append(dr["UserName"].ToString() + ";" + dr["ID"] + ";" + dr["PayeeName"] + ";" + dr["Account"] + ";" + dr["PayeeBank"] + ";--;--;" + dr["Money"]);
            	sb.Append("\r\n");
			}
			string strResult = sb.ToString();
             StringWriter objSW = new StringWriter();
			objSW.Write(strResult);
			objSW.WriteLine();
			System.Web.HttpContext context = System.Web.HttpContext.Current;
            context.Response.Clear();
            // The file is sent in GB2312 as an attachment named from the current date as
            // yyyy-MM-dd.txt. Response.End then ends the request, so no page markup follows the
            // file.
            context.Response.Buffer = false;
            context.Response.Charset = "GB2312";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            context.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            context.Response.Write(objSW);
            context.Response.End();
        }

        protected void btnallzf(object sender, EventArgs e)
        {
        	string value = Request.Form["ischecked"];
        	switch(value){
        		case null:
        		case "":
        			return;
        	}
	        var ids=value.Split(',');
        	foreach(var s in ids){
        		// Every part must be an integer string, since int.Parse throws on anything else,
        		// including an empty part.
        		var model= PayFactory.GetModel(int.Parse(s));
				if (model.Status==(int)AdUnion.Web.PayStatus.审核通过)
                {
                    model.PayTime = DateTime.Now;
                    model.Status = (int)AdUnion.Web.PayStatus.结算成功;
                    // On a failed update the status goes back to 审核通过 and is written again, while
                    // the model's PayTime keeps the new value.
                    if (!PayFactory.Update(model))
                    {
                        model.Status = (int)AdUnion.Web.PayStatus.审核通过;
                        PayFactory.Update(model);
                    }
                }
        	}
        	// The alert and redirect are sent whatever the individual updates returned.
        	Response.Write("<script>alert('结算成功');location.href='PayMoneyjilu.aspx';</script>");
        }
        
    }
	
}

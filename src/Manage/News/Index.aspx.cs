/*
 * Lets an administrator add or edit a row of the News table and keeps a per-type RSS file in step
 * with it. The first load checks admin rights and fills the type list from the newsType enum. When
 * cmd=edit comes with a positive ID, that row is copied into the form. On submit the page writes
 * an INSERT when the query has no ID and an UPDATE of that NewsID otherwise, then rebuilds the
 * saved type's RSS file and redirects to List.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Utils;
using AdUnion.Web;
using WebPay.App_Code;
using System.Data.SqlClient;
using OKXR.Common;
namespace WebPay.Manage.News
{
    public partial class Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin.chkAdmin(0);////身份验证
            if (!IsPostBack)
            {
                //绑定文章分类
                foreach (int id in Enum.GetValues(typeof(newsType)))
                {
                    this.ddl_type.Items.Add(new ListItem(Enum.GetName(typeof(newsType), id),id.ToString()));
                }
                this.tb_Time.Text = DateTime.Now.ToString();
                // Without cmd=edit and a positive ID the form stays empty apart from the current
                // time, and submitting it adds a new row.
                if (OKXRRequest.GetString("cmd") == "edit" && OKXRRequest.GetInt("ID",0)>0)
                { 
                    string strSql = "SELECT [NewsID] ,[NewsTitle] ,[AddTime] ,[NewsType] ,[NewsContent] ,[IsRed] ,[IsTop]";
                    strSql += " FROM [News] WHERE NewsID="+OKXRRequest.GetInt("ID",0);
                    System.Data.Common.DbDataReader sqlreader = Database.ExecuteReader(CommandType.Text,strSql);
                    if (sqlreader.Read())
                    {
                        this.NewsID.Value = sqlreader["NewsID"].ToString();
                        this.tb_title.Text = sqlreader["NewsTitle"].ToString();
                        this.tb_Time.Text = sqlreader["AddTime"].ToString();
                        this.HtmlEdit1.GetContent = StringUtil.GetHtmlEditReplace(sqlreader["NewsContent"].ToString());
                        // FindByValue returns null when the stored NewsType is not one of the enum
                        // values, so this line would then throw a NullReferenceException.
                        this.ddl_type.Items.FindByValue(sqlreader["NewsType"].ToString()).Selected = true;//绑定文章分类
                        this.cb_red.Checked = sqlreader["IsRed"].ToString() == "1";
                        this.cb_top.Checked = sqlreader["IsTop"].ToString() == "1";
                    }
                    sqlreader.Close();
                }
            }
        }

        protected void bt_sub_Click(object sender, EventArgs e)
        {
            //数据获取
            string title = this.tb_title.Text;
            int type = int.Parse(ddl_type.SelectedValue);
            string content = this.HtmlEdit1.GetContent;
            string time = this.tb_Time.Text;
            int isred = 0;
            int istop = 0;
            //文章的是否推荐和是否置顶设置
            if (cb_top.Checked) { istop = 1; }
            if (cb_red.Checked) { isred = 1; }
            string strSql = string.Empty;
            //判断是文章添加还是修改
            if (OKXRRequest.GetInt("ID", 0) == 0)
            {
                //文章添加
                strSql = "INSERT INTO [news] (newstitle,newstype,newscontent,isred,istop,addtime) VALUES('{0}',{1},'{2}',{3},{4},'{5}')";
                // SqlText doubles single quotes in the text fields so they stay inside their
                // quoted literals; type, isred and istop are integers and go in unquoted.
                strSql = string.Format(strSql, SqlText(title), type, SqlText(content), isred, istop, SqlText(time));
            }
            else
            {
                //文章修改
                strSql = "UPDATE [News] SET [NewsTitle] = '{0}' ,[AddTime] = '{1}' ,[NewsType] = {2} ,[NewsContent] = '{3}' ,[IsRed] = {4} ,[IsTop] = {5} WHERE [NewsID]={6}";
                strSql = string.Format(strSql, SqlText(title), SqlText(time), type, SqlText(content), isred, istop, OKXRRequest.GetInt("ID", 0));
            }
            // The RSS file is rebuilt and the user redirected only when at least one row changed;
            // otherwise the page re-renders with no message.
            if (Database.ExecuteNonQuery(CommandType.Text,strSql) >0)
            {
                 
                CreateRss(type);//自动更新RSS缓存
                MessageObject.ShowRedirect("操作成功！", "List.aspx"); 

            }
        }

        private static string SqlText(string value)
        {
            // Doubling each quote keeps it a literal character inside a SQL string, so it's
            // becomes it''s; a null stays null, and string.Format writes it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Rebuilds the whole RSS 2.0 feed for one news type from every row of that type, newest
        /// NewsID first, and hands the text to DirFile.CreateFile.
        /// </summary>
        public void CreateRss(int type)
        {

            string strSql = "SELECT * FROM [News] WHERE NewsType=" + type + " ORDER BY NewsID DESC";
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.AppendLine("<?xml version=\"1.0\" encoding=\"GB2312\"?>");
            strb.AppendLine("<rss version=\"2.0\">");
            strb.AppendLine("<channel><title>"+System.Enum.GetName(typeof(newsType),type)+"</title><copyright>Copyright 2000 - 2010 Dranelia Inc. All Rights Reserved</copyright>");
            strb.AppendLine("<language>zh-cn</language>");
            strb.AppendLine("<generator>www.dranelia.com</generator>");
           
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                strb.AppendLine("<item>");
                strb.AppendLine("<title>" + dr["NewsTitle"].ToString() + "</title>");
                strb.AppendLine(" <link>/ReadNews.aspx?newsid="+dr["NewsID"].ToString()+"</link>");
                strb.AppendLine("<author>" + System.Enum.GetName(typeof(newsType), type) + "</author>");
                strb.AppendLine("<category/>");
                strb.AppendLine("<pubDate>" + dr["AddTime"].ToString() + "</pubDate>");
                strb.AppendLine("<comments/>");
                // The description holds StringText.Left of the content with a length of 100,
                // inside a CDATA section so HTML tags in the excerpt are not parsed as feed XML.
                strb.AppendLine("<description><![CDATA[" + StringText.Left(dr["newscontent"].ToString(), 100, false) + "]]></description>");
                strb.AppendLine("</item>");
            }
            strb.AppendLine("</channel>");
            strb.AppendLine("</rss>");
            // The file name carries the type value, so each type has its own feed; type 2 goes to
            // /rss/rss_2.xml.
            DirFile.CreateFile("/rss/rss_" + type + ".xml", strb.ToString());
        }
    }
}

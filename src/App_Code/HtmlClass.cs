/*
 * Renders template-driven HTML pages for the current site. Each class reads a template from the
 * site's Template folder into PageStr, replaces placeholder tags, and writes the result to the
 * response. HtmlList adds a paged news list: LoadTemplate first fills header, footer and shared
 * tags, LoadListArray then collects the template, its loop block and the rendered rows, and
 * LoadList swaps the loop block for the rows and inserts the pager HTML. GetDataTable pages by
 * skipping earlier rows through a MIN or MAX subquery on the order column. HtmlIndex also stores
 * its finished page in the runtime cache.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OKXR.Common;
using AdUnion.Web;
using OKXR.Utils;

namespace WebPay.App_Code
{
	public class HtmlList : BaseHtml
	{

		/// <summary>
		/// Holds the pager HTML built in GetListBody. LoadList reads it, so GetListBody must have
		/// run first.
		/// </summary>
		protected string pageString = string.Empty;
		/// <summary>
		/// SQL
		/// </summary>
		public string SqlCmd = string.Empty;


		public HtmlList()
		{
			PageStr = FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\list.html");
		}

		/// <summary>
		/// 循环主体
		/// </summary>
		protected string GetContentList(DataTable dt, int IsListLoop, string ViewStr)
		{
			string content = string.Empty;
			// IsListLoop is the loop-tag position passed from GetListBody. A value of -1 means the
			// template has no loop block, so no rows are rendered.
			if (IsListLoop > -1)
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					content += this.GetView(ViewStr, dt.Rows[i]) + '\r';
				}
			}
			return content;
		}


		/// <summary>
		/// 获取数据集
		/// </summary>
		/// <param name="_tableName">表名</param>
		/// <param name="_fieldNames">要查询的字段 多个用逗号分开</param>
		/// <param name="_OrderColumn">排序字段</param>
		/// <param name="IsDesc">是否降序</param>
		/// <param name="_indexColumn">索引字段 一般为表内的主键</param>
		/// <param name="_currentPage">当前页码</param>
		/// <param name="pageSize">每页记录数</param>
		/// <param name="_rowsCount">总记录数</param>
		/// <param name="ConditionExpress">条件表达式 不带where关键字</param>
		public DataTable GetDataTable(string _tableName, string _fieldNames, string _OrderColumn, bool IsDesc,
				string _indexColumn, int _currentPage, int pageSize, ref int _rowsCount, string ConditionExpress)
		{
			string whereStr = " where ";
			string order = IsDesc ? " desc" : " asc";
			string fromStr = " from " + _tableName;
			string orderbyStr = " order by " + _OrderColumn + order;
			// Adds the index column as a tie-breaker, in the same direction, when the order column
			// differs from it.
			if (_OrderColumn != _indexColumn) orderbyStr += "," + _indexColumn + order;
			if (ConditionExpress != string.Empty)
			{
				whereStr += ConditionExpress;
			}
			else
			{
				whereStr += "1=1";
			}
			fromStr += whereStr;
			SqlCmd = "select count(" + _OrderColumn + ") " + fromStr;
			_rowsCount = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, SqlCmd).ToString());

			// Clamps the page number against the row count, not the page count. With zero rows, a
			// page of 1 becomes 0, and the first-page query below is used.
			if (_currentPage > _rowsCount) _currentPage = _rowsCount;



			// Example: page 3, size 13, descending keeps only rows whose order column is below the
			// minimum of the first 26 matching rows, then takes the top 13 of those.
			if (_currentPage > 1)
			{

				if (IsDesc)
				{
					fromStr = fromStr + " and " + _OrderColumn + " < (select MIN(" + _OrderColumn + ") from ";
				}
				else
				{
					fromStr = fromStr + " and " + _OrderColumn + " > (select MAX(" + _OrderColumn + ") from ";
				}
				fromStr = fromStr + "(select top " + pageSize * (_currentPage - 1) + " " + _OrderColumn + " from " + _tableName + whereStr + orderbyStr + ") as t)";
			}
			string sql = "select top " + pageSize + " " + _fieldNames + fromStr + orderbyStr;
			return Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
		}

		protected void GetListBody(ref System.Collections.ArrayList ContentList, int pageSize, int pageIndex, string Url,string ColumnID)
		{

			
			string mycontent = string.Empty;
			string loopStr = string.Empty;
			int startLoop, endLoop;
			//查找列表循环体
			startLoop = PageStr.IndexOf("{$ListLoop$}");
			if (startLoop > -1)
			{
				endLoop = startLoop;
				endLoop = PageStr.IndexOf("{$/ListLoop$}", endLoop);
				// 13 is the length of "{$/ListLoop$}", so loopStr spans both tags. The next
				// Substring drops the 12 characters of "{$ListLoop$}" at the start and 25
				// characters (both tags) in total, leaving only the inner row template.
				loopStr = PageStr.Substring(startLoop, endLoop + 13 - startLoop);
				//循环体显示的字话
				mycontent = loopStr.Substring(12, loopStr.Length - 25);
			}
			else
			{
				// Without a loop block, the {$TopicList$} tag becomes the text to replace, and the
				// rendered rows are empty.
				loopStr = "{$TopicList$}";
				mycontent = "";
			}
			// The list order is fixed: index 0 is the template, 1 is the text to replace, and 2 is
			// the rendered rows. LoadList depends on this order.
			ContentList.Add(loopStr);

			Pager pg = new Pager();
			pg.page = pageIndex;
			pg.url = Url;

			pg.per = pageSize;
			int newsType;
			// A non-numeric ColumnID leaves newsType at 0.
			int.TryParse(ColumnID, out newsType);
            // This total feeds the pager. GetDataTable then recounts into the same variable using
            // its own count query.
            int _rowsCount = Convert.ToInt32(double.Parse(Database.ExecuteScalar(CommandType.Text, "select count(*) from News where NewsType=" + newsType).ToString()));            
			pg.total = _rowsCount;
			DataTable dt = this.GetDataTable("News", "*", "NewsID", true, "NewsID", pg.page, pg.per, ref _rowsCount, "NewsType=" + newsType);
			pageString = pg.PagerString();
			ContentList.Add(GetContentList(dt, startLoop, mycontent));

			

		}
		/// <summary>
		/// Fills one row's ID, title and formatted add date into the row template. A null row
		/// yields an empty string.
		/// </summary>
		protected string GetView(string ViewStr, DataRow dr)
		{
			if (dr != null)
			{
				ViewStr = ViewStr.Replace("{$ID$}", dr["NewsID"].ToString());
                ViewStr = ViewStr.Replace("{$Title$}", dr["NewsTitle"].ToString());
				ViewStr = ViewStr.Replace("{$AddDate$}", Utils.FormatDate(Convert.ToDateTime(dr["addTime"])));

				return ViewStr;
			}
			else return "";

		}

		public string LoadList(string _id, int pageIndex)
		{
			System.Collections.ArrayList cl = LoadListArray(_id, pageIndex);
			// A count of 1 would mean GetListBody added nothing. As LoadListArray is written, it
			// always adds three entries.
			if (cl.Count == 1)
				return cl[0].ToString();
			else
				return cl[0].ToString().Replace(cl[1].ToString(), cl[2].ToString()).Replace("{$PageNumNav$}", this.pageString);
		}
		public System.Collections.ArrayList LoadListArray(string _id, int pageIndex)
		{
			System.Collections.ArrayList cl = new System.Collections.ArrayList();
			
				cl.Add(this.PageStr);
				// The page size is fixed at 13, and the {p} in the URL is left for the pager to
				// fill with page numbers.
				GetListBody(ref cl, 13, pageIndex, "News_List.aspx?ID=" + _id + "&page={p}", _id);

				
			return cl;
		}
		public void LoadTemplate(string _id, int pageIndex)
		{
			// Header and footer are inserted before BindTag and SingepageTag, so tags inside them
			// are replaced too.
			PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\header.html"));
			PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\footer.html"));
			this.BindTag();
			this.SingepageTag();
			HttpContext.Current.Response.Write(LoadList(_id, pageIndex));
		}

	}


	/// <summary>
	/// 生成首页
	/// </summary>
	public class HtmlIndex : BaseHtml
	{

		public HtmlIndex()
		{			
		}
		/// <summary>
		/// The path argument is not used. The parameterless constructor leaves PageStr unloaded.
		/// </summary>
		public HtmlIndex(string path)
		{
			PageStr = FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\index.html");
		}
		public void LoadTemplate()
		{
			this.myCache();
		}


		public void myCache()
		{
			// TagBindNews runs before the header and footer are inserted, so it does not see any
			// tags they contain.
			TagBindNews();
			PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\header.html"));
			PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\footer.html"));
            BindTag();
            SingepageTag();
			// Stored under the key "content", which each call overwrites.
			HttpRuntime.Cache.Insert("content", PageStr);
			HttpContext.Current.Response.Write(PageStr);
		}
	}


	public class HtmlFindPassWord : BaseHtml
	{

		public HtmlFindPassWord()
		{
			PageStr = FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\FindPwd.html");
		}

		public void LoadTemplate()
		{
			PageStr = PageStr.Replace("{$header$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\header.html"));
			PageStr = PageStr.Replace("{$footer$}", FileHelp.ReadFile(@"Template\" + webinfo.TemplateId + "\\footer.html"));
			BindTag();
			SingepageTag();
			HttpContext.Current.Response.Write(PageStr);
		}
	}

}

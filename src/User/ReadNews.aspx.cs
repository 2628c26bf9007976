/*
 * User page that loads one news item by the newsid query value and exposes its title and content
 * through protected fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AdUnion.Web;
using OKXR.Common;
using OKXR.Utils;

namespace WebPay.User
{
    /// <summary>
    /// ReadNews 的摘要说明。
    /// </summary>
    public class ReadNews : UserBasePage
    {
        /// <summary>
        /// Both fields stay empty when newsid is missing or not positive, or when it matches no
        /// row.
        /// </summary>
        protected string mscontent = string.Empty, mstitle = string.Empty;


        protected void Page_Load(object sender, System.EventArgs e)
        {

            int newsId = OKXRRequest.GetInt("newsid", 0);
            if (newsId > 0)
            {
                string sql = "select * from News where newsid = @newsid";

                SqlParameter[] pars = new SqlParameter[]
			    {
				     Database.MakeInParam("@newsid",SqlDbType.Int,4,newsId)
			    };

                DataTable dt = Database.ExecuteDataset(CommandType.Text, sql, pars).Tables[0];

                // Only the first matching row is read.
                if (dt.Rows.Count > 0)
                {
                    mscontent = dt.Rows[0]["newscontent"].ToString();
                    mstitle = dt.Rows[0]["newstitle"].ToString();
                }


            }


        }



    }
}

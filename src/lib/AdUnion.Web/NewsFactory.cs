using System;
using System.Data;
using OKXR.Common;

namespace AdUnion.Web
{
    public class NewsFactory
    {
        /// <summary>
        /// The newest rows of one news type (0: every type), top ones first, at most count of them;
        /// titles are cut to titleLength characters (0 keeps them whole).
        /// </summary>
        public static DataTable GetNewsList(int newsType, int count, int titleLength)
        {
            string sql = "SELECT newsid,newstitle,newstype,isred,addtime FROM News"
                + (newsType == 0 ? "" : " WHERE newstype=@newstype") + " ORDER BY istop desc,newsid desc LIMIT @count";
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql,
                Database.MakeInParam("@newstype", SqlDbType.Int, 4, newsType),
                Database.MakeInParam("@count", SqlDbType.Int, 4, count)).Tables[0];
            if (titleLength > 0)
            {
                foreach (DataRow dr in dt.Rows)
                    dr["newstitle"] = Utils.CutString(dr["newstitle"].ToString(), 0, titleLength);
            }
            return dt;
        }
    }
}

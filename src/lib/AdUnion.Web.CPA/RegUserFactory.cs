using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web.CPA
{
    /// <summary>The sign-ups credited to merchants (table RegUser: ID, Uid, UserName, AdsType, Status, RegTime).</summary>
    public class RegUserFactory
    {
        /// <summary>The rows the last GetUserList matched (all pages).</summary>
        public int Total { get; private set; }

        /// <summary>The page (from 0, 20 a page) GetUserList returns.</summary>
        public int PageIndex { get; set; }

        public DataTable GetUserList(RegUserInfo search, AdsTypeEnum adsType, DateTime start, DateTime end)
        {
            return List(search.Uid, (int)adsType, start, end);
        }

        public DataTable GetUserList(RegUserInfo search, DateTime start, DateTime end)
        {
            return List(search.Uid, -1, start, end);
        }

        /// <summary>The sign-ups made in [start, end), newest first; uid 0 and adsType -1 = any.</summary>
        DataTable List(int uid, int adsType, DateTime start, DateTime end)
        {
            string where = " FROM RegUser WHERE RegTime>=@Start AND RegTime<@End";
            if (uid > 0) where += " AND Uid=@Uid";
            if (adsType >= 0) where += " AND AdsType=@AdsType";
            SqlParameter[] parms = {
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, start),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, end),
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@AdsType", SqlDbType.Int, 4, adsType),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, PageIndex * 20)
            };
            Total = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*)" + where, parms));
            return Database.ExecuteDataset(CommandType.Text, "SELECT *" + where + " ORDER BY ID DESC LIMIT @Skip,20", parms).Tables[0];
        }
    }
}

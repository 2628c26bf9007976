using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public partial class CPS
    {
        /// <summary>The status values of a fill-money row (0 normal, 1 channel locked, 2 deducted); the user pages list the same values.</summary>
        public enum FillMoneyStatusEnum
        {
            正常 = 0,
            渠道锁定 = 1,
            扣量 = 2
        }

        /// <summary>
        /// One page (from 0, 20 a page) of the players' fill orders (FillMoney, with the merchant's UserName) added in
        /// [from, to), newest first; uid (0 = any merchant) and status (999 = any) narrow it. total = all matching
        /// rows, sum = their Money.
        /// </summary>
        public static DataTable GetPayList(int uid, int status, int page, ref int total, ref double sum, DateTime from, DateTime to)
        {
            string where = " FROM FillMoney F INNER JOIN ADUser A ON A.ID=F.Uid WHERE F.AddTime>=@From AND F.AddTime<@To";
            if (uid > 0) where += " AND F.Uid=@Uid";
            if (status != 999) where += " AND F.Status=@Status";
            SqlParameter[] parms = {
                Database.MakeInParam("@From", SqlDbType.DateTime, 8, from),
                Database.MakeInParam("@To", SqlDbType.DateTime, 8, to),
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, status),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, page * 20)
            };
            total = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*)" + where, parms));
            sum = Convert.ToDouble(Database.ExecuteScalar(CommandType.Text, "SELECT ISNULL(SUM(F.Money),0)" + where, parms));
            return Database.ExecuteDataset(CommandType.Text, "SELECT F.*,A.UserName" + where + " ORDER BY F.ID DESC LIMIT @Skip,20", parms).Tables[0];
        }

        public static DataTable GetPayList(int status, int page, ref int total, ref double sum, DateTime from, DateTime to)
        {
            return GetPayList(0, status, page, ref total, ref sum, from, to);
        }
    }
}

using System;
using System.Data;
using OKXR.Common;

namespace AdUnion.Web
{
    /// <summary>Figures for a range of whole days (the end day included); uid/gmid 0 = every agent.</summary>
    public class DayData
    {
        /// <summary>The daily ad figures (table AdsDayData), one row per ad and day: AdsID, Title, Date, ShowNumber, ClickNumber, Earning.</summary>
        public static DataTable GetDayData(DateTime from, DateTime to, int uid)
        {
            return Database.ExecuteDataset(CommandType.Text,
                "SELECT D.ID,D.AdsID,A.Title,D.[Date],D.ShowNumber,D.ClickNumber,D.Earning FROM AdsDayData D LEFT JOIN Ads A ON D.AdsID=A.ID"
                + " WHERE D.[Date]>=@Start AND D.[Date]<@End AND (@Uid=0 OR D.Uid=@Uid) ORDER BY D.[Date] DESC,D.AdsID",
                Range(from, to, uid)).Tables[0];
        }

        /// <summary>Paid orders per game server: ID (MD_Id), MD_Name, money = SUM(Amount), gmmoney = the agent's share SUM(Amount*Pay_Price).</summary>
        public static DataTable GetGMDayData(DateTime from, DateTime to, int gmid)
        {
            return Database.ExecuteDataset(CommandType.Text,
                "SELECT M.MD_Id AS ID,M.MD_Name,SUM(O.Amount) AS money,CAST(SUM(O.Amount*O.Pay_Price) AS DECIMAL(18,2)) AS gmmoney FROM User_Pay_Order O INNER JOIN Mirdivision M ON O.MD_ID=M.MD_Id"
                + " WHERE O.Status=2 AND O.CompleteTime>=@Start AND O.CompleteTime<@End AND (@Uid=0 OR O.UserId=@Uid) GROUP BY M.MD_Id,M.MD_Name ORDER BY M.MD_Id",
                Range(from, to, gmid)).Tables[0];
        }

        static System.Data.SqlClient.SqlParameter[] Range(DateTime from, DateTime to, int uid)
        {
            return new System.Data.SqlClient.SqlParameter[] {
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, from.Date),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, to.Date.AddDays(1)),
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid)
            };
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    /// <summary>Figures for a range of whole days (the end day included); uid/gmid 0 = every agent.</summary>
    public class DayData
    {
        /// <summary>Agent uid's daily ad figures (table AdsDayData), one row per ad and day: AdsID, Title, Date, ShowNumber, ClickNumber, Earning; uid 0: Agents.</summary>
        public static DataTable GetDayData(DateTime from, DateTime to, int uid)
        {
            if (uid == 0) return Agents(from, to);
            return Database.ExecuteDataset(CommandType.Text,
                "SELECT D.ID,D.AdsID,A.Title,D.[Date],D.ShowNumber,D.ClickNumber,D.Earning FROM AdsDayData D LEFT JOIN Ads A ON D.AdsID=A.ID"
                + " WHERE D.[Date]>=@Start AND D.[Date]<@End AND (@Uid=0 OR D.Uid=@Uid) ORDER BY D.[Date] DESC,D.AdsID",
                Range(from, to, uid)).Tables[0];
        }

        /// <summary>Agent gmid's paid orders per game server (gmid 0: Agents): ID (MD_Id), MD_Name, money = SUM(Amount), gmmoney = the agent's share SUM(Amount*Pay_Price).</summary>
        public static DataTable GetGMDayData(DateTime from, DateTime to, int gmid)
        {
            if (gmid == 0) return Agents(from, to);
            return Database.ExecuteDataset(CommandType.Text,
                "SELECT M.MD_Id AS ID,M.MD_Name,SUM(O.Amount) AS money,CAST(SUM(O.Amount*O.Pay_Price) AS DECIMAL(18,2)) AS gmmoney FROM User_Pay_Order O INNER JOIN Mirdivision M ON O.MD_ID=M.MD_Id"
                + " WHERE O.Status=2 AND O.CompleteTime>=@Start AND O.CompleteTime<@End AND (@Uid=0 OR O.UserId=@Uid) GROUP BY M.MD_Id,M.MD_Name ORDER BY M.MD_Id",
                Range(from, to, gmid)).Tables[0];
        }

        /// <summary>For every agent (uid/gmid 0: the back office's and the promoters' day figures), paid orders per agent:
        /// ID (UserId), UserName, money = SUM(Amount), gmmoney = his share SUM(Amount*Pay_Price), promoney = SUM(Pro_money).</summary>
        static DataTable Agents(DateTime from, DateTime to)
        {
            return Database.ExecuteDataset(CommandType.Text,
                "SELECT O.UserId AS ID,U.UserName,SUM(O.Amount) AS money,CAST(SUM(O.Amount*O.Pay_Price) AS DECIMAL(18,2)) AS gmmoney,SUM(O.Pro_money) AS promoney"
                + " FROM User_Pay_Order O LEFT JOIN ADUser U ON U.ID=O.UserId WHERE O.Status=2 AND O.CompleteTime>=@Start AND O.CompleteTime<@End"
                + " GROUP BY O.UserId,U.UserName ORDER BY O.UserId", Range(from, to, 0)).Tables[0];
        }

        static SqlParameter[] Range(DateTime from, DateTime to, int uid)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, from.Date),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, to.Date.AddDays(1)),
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid)
            };
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public partial class PromotionUserFactory
    {
        /// <summary>Links a merchant to a promoter; the new P_Id.</summary>
        public static int Add_PU(PromotionUserInfo pu)
        {
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text,
                "INSERT INTO PromotionUser (PID,RegId,Prices,P_Time,P_Status) VALUES (@PID,@RegId,@Prices,@P_Time,@P_Status); SELECT LAST_INSERT_ID()",
                Database.MakeInParam("@PID", SqlDbType.Int, 4, pu.PID),
                Database.MakeInParam("@RegId", SqlDbType.Int, 4, pu.RegId),
                Database.MakeInParam("@Prices", SqlDbType.Decimal, 9, pu.Prices),
                Database.MakeInParam("@P_Time", SqlDbType.DateTime, 8, pu.P_Time),
                Database.MakeInParam("@P_Status", SqlDbType.Int, 4, pu.P_Status)));
        }

        /// <summary>
        /// One page (from 0, 20 a page) of the merchants (ADUser rows) under promoter pid, newest first;
        /// uid (0 = any), userName ("" = any) and status (999 = any) narrow it. total = all matching rows.
        /// </summary>
        public static DataTable Get_Pro_UserList(int uid, string userName, int pid, int status, int page, ref int total)
        {
            string where = " FROM ADUser U INNER JOIN PromotionUser P ON P.RegId=U.ID WHERE P.PID=@PID";
            if (uid > 0) where += " AND U.ID=@ID";
            if (userName != "") where += " AND U.UserName LIKE @UserName";
            if (status != 999) where += " AND U.Status=@Status";
            SqlParameter[] parms = {
                Database.MakeInParam("@PID", SqlDbType.Int, 4, pid),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, "%" + userName + "%"),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, status),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, page * 20)
            };
            total = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*)" + where, parms));
            return Database.ExecuteDataset(CommandType.Text, "SELECT U.*" + where + " ORDER BY U.ID DESC LIMIT @Skip,20", parms).Tables[0];
        }

        /// <summary>
        /// One page (from 0) of the orders of promoter pid's merchants completed in [start, end), newest first, with the
        /// division's MD_Name; merchantId, payType, mdId and status (0 = any each) narrow it. total = rows,
        /// merchantDue = SUM(Amount*Pay_Price), income = SUM(Amount), commission = SUM(Pro_money).
        /// </summary>
        public static DataTable Get_Pro_PayList(int merchantId, int pid, int payType, int mdId, int page, int pageSize, DateTime start, DateTime end,
            int status, out int total, out double merchantDue, out double income, out double commission)
        {
            double paid;
            OKXR.Payment.Order mod = new OKXR.Payment.Order { UserId = merchantId, PayType = payType, MD_ID = mdId };
            return OKXR.Payment.OrderFactory.List(mod, pid, page, pageSize, start, end, status, out total, out income, out commission, out paid, out merchantDue);
        }

        /// <summary>The back office's order search (OrderFactory.GetList with an Order filter) kept to promoter pid's merchants.</summary>
        public static DataTable Get_Pro_PayList(int merchantId, int pid, int payType, int mdId, string userName, ulong okxrOrderId, string outOrderId,
            int page, int pageSize, DateTime start, DateTime end, int status,
            out int total, out double money, out double commission, out double paid, out double income)
        {
            OKXR.Payment.Order mod = new OKXR.Payment.Order { UserId = merchantId, PayType = payType, MD_ID = mdId, UserName = userName, OkxrOrderId = okxrOrderId, OutOrderId = outOrderId };
            return OKXR.Payment.OrderFactory.List(mod, pid, page, pageSize, start, end, status, out total, out money, out commission, out paid, out income);
        }

        /// <summary>The promoters' commissions (SUM(Pro_money)) on the paid orders completed in [from, to).</summary>
        public static double GetYesterdayMoney(DateTime from, DateTime to)
        {
            return Convert.ToDouble(Database.ExecuteScalar(CommandType.Text, "SELECT ISNULL(SUM(Pro_money),0) FROM User_Pay_Order WHERE Status=2 AND CompleteTime>=@Start AND CompleteTime<@End",
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, from),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, to)));
        }

        /// <summary>All the PromotionUser rows of promoter pid (his merchants: RegId).</summary>
        public static DataTable getparouserlistall(int pid)
        {
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PromotionUser WHERE PID=@PID",
                Database.MakeInParam("@PID", SqlDbType.Int, 4, pid)).Tables[0];
        }

        /// <summary>Promoter pid's commission statement for [start, end): one row over his merchants' paid orders (Status 2):
        /// counts, amount = SUM(Amount), tmoney = his commission SUM(Pro_money).</summary>
        public static DataTable Get_Pro_MoneyList(int pid, DateTime start, DateTime end)
        {
            return Database.ExecuteDataset(CommandType.Text, "SELECT COUNT(*) AS counts,ISNULL(SUM(Amount),0) AS amount,ISNULL(SUM(Pro_money),0) AS tmoney FROM User_Pay_Order"
                + " WHERE Status=2 AND CompleteTime>=@Start AND CompleteTime<@End AND UserId IN (SELECT RegId FROM PromotionUser WHERE PID=@PID)",
                Database.MakeInParam("@PID", SqlDbType.Int, 4, pid),
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, start),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, end)).Tables[0];
        }

        /// <summary>The link of the merchant with this ID (RegId); an empty one (PID 0) when he has none.</summary>
        public static PromotionUserInfo GetModel(int regId)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PromotionUser WHERE RegId=@RegId ORDER BY P_Id DESC LIMIT 1",
                Database.MakeInParam("@RegId", SqlDbType.Int, 4, regId)).Tables[0];
            PromotionUserInfo pu = new PromotionUserInfo();
            if (dt.Rows.Count == 0) return pu;
            DataRow r = dt.Rows[0];
            pu.P_Id = (int)r["P_Id"];
            pu.PID = (int)r["PID"];
            pu.RegId = (int)r["RegId"];
            pu.Prices = Convert.ToDecimal(r["Prices"]);
            pu.P_Time = Convert.ToDateTime(r["P_Time"]);
            pu.P_Status = (int)r["P_Status"];
            return pu;
        }
    }
}

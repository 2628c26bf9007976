using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace OKXR.Payment
{
    public class OrderFactory
    {
        /// <summary>
        /// One page (pageIndex from 0) of an agent's orders with the given Status completed in [start, end),
        /// newest first, with the division's MD_Name. payType, mdId (0 = all) and userName ("" = all) narrow it;
        /// the third argument is 0 in every caller. total = rows, amount = SUM(Amount), paid = SUM(Amount*Ag_money),
        /// income = SUM(Amount*Pay_Price), the agent's share.
        /// </summary>
        public static DataTable GetList(int gmUserId, int payType, int unused, int mdId, string userName, int pageIndex, int pageSize,
            DateTime start, DateTime end, int status, ref int total, ref double amount, ref double paid, ref double income)
        {
            double commission;
            Order mod = new Order { UserId = gmUserId, PayType = payType, MD_ID = mdId, UserName = userName };
            return List(mod, 0, pageIndex, pageSize, start, end, status, out total, out amount, out commission, out paid, out income);
        }

        /// <summary>
        /// The back office's order search: one page (from 0) of all orders completed in [start, end), newest first, with
        /// MD_Name; status (0 = any) and the filter's fields (0 or "" = any) narrow it. total = rows, money = SUM(Amount),
        /// paid = SUM(Amount*Ag_money), commission = SUM(Pro_money), income = SUM(Amount*Pay_Price).
        /// </summary>
        public static DataTable GetList(Order mod, int page, int pageSize, DateTime start, DateTime end, int status,
            out int total, out double money, out double commission, out double paid, out double income)
        {
            return List(mod, 0, page, pageSize, start, end, status, out total, out money, out commission, out paid, out income);
        }

        /// <summary>GetList's search; pid &gt; 0 keeps the orders of that promoter's merchants.</summary>
        internal static DataTable List(Order mod, int pid, int page, int pageSize, DateTime start, DateTime end, int status,
            out int total, out double money, out double commission, out double paid, out double income)
        {
            string where = " WHERE O.CompleteTime>=@Start AND O.CompleteTime<@End";
            if (status > 0) where += " AND O.Status=@Status";
            if (pid > 0) where += " AND O.UserId IN (SELECT RegId FROM PromotionUser WHERE PID=@PID)";
            if (mod.UserId > 0) where += " AND O.UserId=@UserId";
            if (mod.PayType > 0) where += " AND O.PayType=@PayType";
            if (mod.MD_ID > 0) where += " AND O.MD_ID=@MD_ID";
            if (!string.IsNullOrEmpty(mod.UserName)) where += " AND O.UserName=@UserName";
            if (mod.OkxrOrderId > 0) where += " AND O.OkxrOrderId=@OkxrOrderId";
            if (!string.IsNullOrEmpty(mod.OutOrderId)) where += " AND O.OutOrderId=@OutOrderId";
            SqlParameter[] parms = {
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, start),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, end),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, status),
                Database.MakeInParam("@PID", SqlDbType.Int, 4, pid),
                Database.MakeInParam("@UserId", SqlDbType.Int, 4, mod.UserId),
                Database.MakeInParam("@PayType", SqlDbType.Int, 4, mod.PayType),
                Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, mod.MD_ID),
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, mod.UserName),
                Database.MakeInParam("@OkxrOrderId", SqlDbType.BigInt, 8, (long)mod.OkxrOrderId),
                Database.MakeInParam("@OutOrderId", SqlDbType.VarChar, 50, mod.OutOrderId),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, page * pageSize),
                Database.MakeInParam("@Size", SqlDbType.Int, 4, pageSize)
            };
            DataRow sums = Database.ExecuteDataset(CommandType.Text, "SELECT COUNT(*),ISNULL(SUM(O.Amount),0),ISNULL(SUM(O.Amount*O.Ag_money),0),ISNULL(SUM(O.Pro_money),0),ISNULL(SUM(O.Amount*O.Pay_Price),0) FROM User_Pay_Order O" + where, parms).Tables[0].Rows[0];
            total = Convert.ToInt32(sums[0]);
            money = Convert.ToDouble(sums[1]);
            paid = Convert.ToDouble(sums[2]);
            commission = Convert.ToDouble(sums[3]);
            income = Convert.ToDouble(sums[4]);
            return Database.ExecuteDataset(CommandType.Text, "SELECT O.*,M.MD_Name FROM User_Pay_Order O LEFT JOIN Mirdivision M ON O.MD_ID=M.MD_Id" + where
                + " ORDER BY O.ID DESC LIMIT @Skip,@Size", parms).Tables[0];
        }
    }
}

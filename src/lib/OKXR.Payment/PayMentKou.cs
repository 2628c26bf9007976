using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace OKXR.Payment
{
    /// <summary>
    /// Deductions ("扣量"): a paid order (Status 2) is moved to deducted (3) and its merchant's share (Amount*Pay_Price)
    /// leaves his balance (ADUser.Money); a return moves it back. The platform's variants keep the share; the promoter's
    /// (_pro) give it to the merchant's promoter (PromotionUser.PID): his balance and the order's Pro_money. A _pro return
    /// takes it back from the promoter only while Pro_money still holds it, i.e. when the deduction was the promoter's.
    /// </summary>
    public class PayMentKou
    {
        public static void orderkou(string orderId) { Move(orderId, 2, 3, "-", false); }

        public static void orderhuan(string orderId) { Move(orderId, 3, 2, "+", false); }

        public static void orderkou_pro(string orderId) { Move(orderId, 2, 3, "-", true); }

        public static void orderhuan_pro(string orderId) { Move(orderId, 3, 2, "+", true); }

        static void Move(string orderId, int from, int to, string sign, bool pro)
        {
            SqlParameter[] parms = {
                Database.MakeInParam("@Id", SqlDbType.BigInt, 8, long.Parse(orderId)),
                Database.MakeInParam("@From", SqlDbType.Int, 4, from),
                Database.MakeInParam("@To", SqlDbType.Int, 4, to)
            };
            if (Database.ExecuteNonQuery(CommandType.Text, "UPDATE User_Pay_Order O INNER JOIN ADUser U ON U.ID=O.UserId SET O.Status=@To,U.Money=U.Money"
                + sign + "O.Amount*O.Pay_Price WHERE O.OkxrOrderId=@Id AND O.Status=@From", parms) == 0 || !pro) return;
            string back = sign == "-" ? "+" : "-";
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE User_Pay_Order O INNER JOIN PromotionUser P ON P.RegId=O.UserId INNER JOIN ADUser U ON U.ID=P.PID"
                + " SET U.Money=U.Money" + back + "O.Amount*O.Pay_Price,O.Pro_money=O.Pro_money" + back + "O.Amount*O.Pay_Price WHERE O.OkxrOrderId=@Id" + (back == "-" ? " AND O.Pro_money>=O.Amount*O.Pay_Price" : ""), parms);
        }

        /// <summary>
        /// One page (from 0) of the deducted orders (Status 3) completed in [start, end), newest first, with MD_Name;
        /// gid (merchant), payType, mdid (0 = any) and keyword (player account, "" = any) narrow it. orderstate and
        /// status are the one caller's fixed 0 and 2 (the paid state the orders were deducted from). total = rows,
        /// totalFee = SUM(Amount), sumMoney = SUM(Amount*Ag_money), totalPayMoney = SUM(Amount*Pay_Price), the merchants' deducted shares.
        /// </summary>
        public static DataTable Get_kou_List(int gid, int payType, int orderstate, int mdid, string keyword, int page, int pageSize, DateTime start, DateTime end,
            int status, out int total, out double totalFee, out double sumMoney, out double totalPayMoney)
        {
            double commission;
            Order mod = new Order { UserId = gid, PayType = payType, MD_ID = mdid, UserName = keyword };
            return OrderFactory.List(mod, 0, page, pageSize, start, end, 3, out total, out totalFee, out commission, out sumMoney, out totalPayMoney);
        }
    }
}

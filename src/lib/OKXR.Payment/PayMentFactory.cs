using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace OKXR.Payment
{
    public partial class PayMentFactory
    {
        /// <summary>
        /// Completes a paid order (the payment gateway's notice): the unpaid order orderId (OkxrOrderId) becomes paid (Status 2,
        /// now, the gateway's order number, the amount paid), its agent gets his share (Amount*Pay_Price) and his promoter the
        /// order's commission (Pro_money) on their balances, and the currency (amount plus the server's bonus for the pay type,
        /// MD_Pay) goes to the order's game server in the cq/cs Pay form. A delivery not answered "0" (or to another game type)
        /// waits in SendErr for the agent's re-send. False when there is no such unpaid order.
        /// </summary>
        public static bool PayOrder(string orderId, long outOrderId, int amount)
        {
            SqlParameter[] parms = {
                Database.MakeInParam("@Id", SqlDbType.BigInt, 8, long.Parse(orderId)),
                Database.MakeInParam("@OutOrderId", SqlDbType.VarChar, 50, outOrderId.ToString()),
                Database.MakeInParam("@Amount", SqlDbType.Decimal, 9, amount)
            };
            if (Database.ExecuteNonQuery(CommandType.Text, "UPDATE User_Pay_Order SET Status=2,CompleteTime=GETDATE(),OutOrderId=@OutOrderId,Amount=@Amount WHERE OkxrOrderId=@Id AND Status<2", parms) == 0)
                return false;
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE ADUser U INNER JOIN User_Pay_Order O ON O.UserId=U.ID SET U.Money=U.Money+O.Amount*O.Pay_Price WHERE O.OkxrOrderId=@Id", parms);
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE ADUser U INNER JOIN PromotionUser P ON P.PID=U.ID INNER JOIN User_Pay_Order O ON O.UserId=P.RegId SET U.Money=U.Money+O.Pro_money WHERE O.OkxrOrderId=@Id", parms);
            DataRow o = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM User_Pay_Order WHERE OkxrOrderId=@Id", parms).Tables[0].Rows[0];
            AdUnion.Web.MirDivisionInfo md = AdUnion.Web.MirDivisionFactory.GetMDbyid((int)o["MD_ID"]);
            double gold = amount;
            foreach (string pay in md.MD_Pay.Split('|'))
                if (pay.Split(',')[0] == o["PayType"].ToString())
                    gold += amount * double.Parse(pay.Split(',')[2]) / 100;
            string type = md.MD_Type.Trim().ToLower(), account = o["UserName"].ToString();
            if ((type == "cq" || type == "cs") && AdUnion.Web.TCPserver.SendConfig(md.MD_IP, int.Parse(md.MD_Port),
                "Pay," + md.MD_Envir + "," + md.MD_PassWord + "," + account + "," + gold.ToString("f1") + ",2," + account + "  充值:" + amount) == "0")
                return true;
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO SendErr (UserName,MD_ID,PayType,Money,GM_ID) SELECT UserName,MD_ID,PayType,Amount,UserId FROM User_Pay_Order WHERE OkxrOrderId=@Id", parms);
            return true;
        }

        /// <summary>The pay channels (User_Pay_Order.PayType, Pay_Price.Pay_NNN); 300, SMS, is not one of them.</summary>
        public enum PayType
        {
            网银 = 100,
            支付宝 = 101,
            财付通 = 102,
            神州行 = 103,
            联通卡 = 104,
            电信卡 = 105,
            骏网一卡通 = 106,
            盛大卡 = 107,
            征途卡 = 108,
            Q币卡 = 109,
            久游卡 = 110,
            网易卡 = 111,
            完美卡 = 112,
            搜狐卡 = 113,
            纵游卡 = 114
        }

        /// <summary>An order's state (User_Pay_Order.Status) as a player sees it.</summary>
        public enum OrderStatusErr
        {
            未支付 = 0,
            支付失败 = 1,
            支付成功 = 2,
            已扣量 = 3
        }

        /// <summary>An order's state (User_Pay_Order.Status) in the order lists: 2 paid, 3 deducted (扣量).</summary>
        public enum OrderStatusEnum
        {
            未支付 = 0,
            支付失败 = 1,
            支付成功 = 2,
            已扣量 = 3
        }
    }
}

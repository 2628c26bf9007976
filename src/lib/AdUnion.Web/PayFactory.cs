/*
 * Data access for payout requests and agent income. Parameters turns a PayListInfo into the values
 * that Add and Update share, and GetModel maps a row back. Getpayingmoney totals requests in the
 * pending (0) and approved (1) states, so refused (2) and settled (3) ones drop out.
 * GetPayDayMoney sums Amount times Pay_Price over Status 2 orders completed since midnight.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class PayFactory
    {
        static SqlParameter[] Parameters(PayListInfo p)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, p.Uid),
                Database.MakeInParam("@Money", SqlDbType.Decimal, 9, p.Money),
                Database.MakeInParam("@Tax", SqlDbType.Decimal, 9, p.Tax),
                Database.MakeInParam("@Charges", SqlDbType.Decimal, 9, p.Charges),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, p.Status),
                Database.MakeInParam("@AddTime", SqlDbType.DateTime, 8, p.AddTime),
                Database.MakeInParam("@PayTime", SqlDbType.DateTime, 8, p.PayTime),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, p.ID)
            };
        }

        /// <summary>Inserts the payout request; its new ID.</summary>
        public static int Add(PayListInfo p)
        {
            // The INSERT returns no result set, so ExecuteScalar reads the SELECT LAST_INSERT_ID()
            // value; a result of 42 is the new PayList.ID.
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text,
                "INSERT INTO PayList (Uid,Money,Tax,Charges,Status,AddTime,PayTime) VALUES (@Uid,@Money,@Tax,@Charges,@Status,@AddTime,@PayTime); SELECT LAST_INSERT_ID()", Parameters(p)));
        }

        public static bool Update(PayListInfo p)
        {
            // True when the affected count is above zero; every column is overwritten, so load
            // with GetModel first.
            return Database.ExecuteNonQuery(CommandType.Text,
                "UPDATE PayList SET Uid=@Uid,Money=@Money,Tax=@Tax,Charges=@Charges,Status=@Status,AddTime=@AddTime,PayTime=@PayTime WHERE ID=@ID", Parameters(p)) > 0;
        }

        /// <summary>The payout request with this ID; an empty one (ID 0) when there is none.</summary>
        public static PayListInfo GetModel(int id)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM PayList WHERE ID=@ID",
                Database.MakeInParam("@ID", SqlDbType.Int, 4, id)).Tables[0];
            PayListInfo p = new PayListInfo();
            // No match gives a new PayListInfo with ID 0 and both times set to now, never null.
            if (dt.Rows.Count == 0) return p;
            DataRow r = dt.Rows[0];
            // These direct casts need the columns to arrive as Int32; any other boxed type throws
            // InvalidCastException, unlike the Convert calls.
            p.ID = (int)r["ID"];
            p.Uid = (int)r["Uid"];
            p.Money = Convert.ToDecimal(r["Money"]);
            p.Tax = Convert.ToDecimal(r["Tax"]);
            p.Charges = Convert.ToDecimal(r["Charges"]);
            p.Status = (int)r["Status"];
            p.AddTime = Convert.ToDateTime(r["AddTime"]);
            // A NULL PayTime leaves the default, the construction time, in place.
            if (r["PayTime"] != DBNull.Value) p.PayTime = Convert.ToDateTime(r["PayTime"]);
            return p;
        }

        /// <summary>The sum of this user's payout requests not yet settled nor refused.</summary>
        public static decimal Getpayingmoney(int uid)
        {
            // ISNULL turns "no rows" into 0, because Convert.ToDecimal would throw on DBNull.
            return Convert.ToDecimal(Database.ExecuteScalar(CommandType.Text,
                "SELECT ISNULL(SUM(Money),0) FROM PayList WHERE Uid=@Uid AND Status IN (@S0,@S1)",
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@S0", SqlDbType.Int, 4, (int)PayStatus.等待审核),
                Database.MakeInParam("@S1", SqlDbType.Int, 4, (int)PayStatus.审核通过)));
        }

        /// <summary>This agent's income today: his share (Amount x Pay_Price) of today's paid orders.</summary>
        public static decimal GetPayDayMoney(int uid)
        {
            // DateTime.Today is the web server's local midnight. For example, three paid orders
            // with Amount 100 and Pay_Price 0.8 give 240.
            return Convert.ToDecimal(Database.ExecuteScalar(CommandType.Text,
                "SELECT ISNULL(SUM(Amount*Pay_Price),0) FROM User_Pay_Order WHERE UserId=@Uid AND Status=2 AND CompleteTime>=@Day",
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@Day", SqlDbType.DateTime, 8, DateTime.Today)));
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Text;
using OKXR.Common;

namespace AdUnion.Web
{
    /// <summary>
    /// Client of the recharge gateway on a game server: one connection per message. The message goes out in
    /// UTF-8 and the sending side is then shut; the gateway answers one line ("0" done, "-1" refused).
    /// </summary>
    public class TCPserver
    {
        const int TimeOut = 5000;

        static TcpClient Connect(string ip, int port, int timeout)
        {
            TcpClient client = new TcpClient();
            if (client.ConnectAsync(ip, port).Wait(timeout)) return client;
            client.Close();
            return null;
        }

        /// <summary>Sends the message; the gateway's answer, or "-1" when it cannot be reached or does not answer in time.</summary>
        public static string SendConfig(string ip, int port, string msg)
        {
            try
            {
                using (TcpClient client = Connect(ip, port, TimeOut))
                {
                    if (client == null) return "-1";
                    client.SendTimeout = client.ReceiveTimeout = TimeOut;
                    NetworkStream stream = client.GetStream();
                    byte[] data = Encoding.UTF8.GetBytes(msg);
                    stream.Write(data, 0, data.Length);
                    client.Client.Shutdown(SocketShutdown.Send);
                    string answer = new StreamReader(stream, Encoding.UTF8).ReadLine();
                    return answer == null ? "-1" : answer.Trim();
                }
            }
            catch (Exception)
            {
                return "-1";
            }
        }

        public static string SendConfig2(string ip, int port, string msg)
        {
            return SendConfig(ip, port, msg);
        }

        /// <summary>"1" when the gateway accepts a connection within the time-out (ms), else "-1".</summary>
        public static string Mir_Connect(string ip, int port, int timeout)
        {
            try
            {
                using (TcpClient client = Connect(ip, port, timeout))
                {
                    return client == null ? "-1" : "1";
                }
            }
            catch (Exception)
            {
                return "-1";
            }
        }

        /// <summary>Writes one row of the delivery log (table SendMsg): account, server, amount, message, pay channel, agent.</summary>
        public static void sendmsg(string userName, int mdId, decimal money, string msg, int payType, int gmId)
        {
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO SendMsg (UserName,MD_ID,Money,Msg,PayType,GM_ID) VALUES (@UserName,@MD_ID,@Money,@Msg,@PayType,@GM_ID)",
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, userName),
                Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, mdId),
                Database.MakeInParam("@Money", SqlDbType.Decimal, 9, money),
                Database.MakeInParam("@Msg", SqlDbType.NText, 0, msg),
                Database.MakeInParam("@PayType", SqlDbType.Int, 4, payType),
                Database.MakeInParam("@GM_ID", SqlDbType.Int, 4, gmId));
        }

        /// <summary>One page (from 0) of the agent's delivery log sent in [start, end), newest first, with the server's
        /// MD_Name; mdId 0 = all his servers. total = rows.</summary>
        public static DataTable Getsendmsg(int gmId, int mdId, int pageIndex, int pageSize, DateTime start, DateTime end, ref int total)
        {
            string where = " WHERE S.GM_ID=@GM_ID AND S.SendTime>=@Start AND S.SendTime<@End" + (mdId > 0 ? " AND S.MD_ID=@MD_ID" : "");
            SqlParameter[] parms = {
                Database.MakeInParam("@GM_ID", SqlDbType.Int, 4, gmId),
                Database.MakeInParam("@MD_ID", SqlDbType.Int, 4, mdId),
                Database.MakeInParam("@Start", SqlDbType.DateTime, 8, start),
                Database.MakeInParam("@End", SqlDbType.DateTime, 8, end),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, pageIndex * pageSize),
                Database.MakeInParam("@Size", SqlDbType.Int, 4, pageSize)
            };
            total = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM SendMsg S" + where, parms));
            return Database.ExecuteDataset(CommandType.Text, "SELECT S.*,M.MD_Name FROM SendMsg S LEFT JOIN Mirdivision M ON S.MD_ID=M.MD_Id" + where
                + " ORDER BY S.ID DESC LIMIT @Skip,@Size", parms).Tables[0];
        }
    }
}

/*
 * Data access for ADUser accounts. The Columns list builds both the VALUES list in AddUser and the
 * SET clause in UpdateUserInfo. Parameters binds one value per column plus @ID, so a new column
 * needs a matching parameter and UserInfo property. Read maps the first row of a result to a
 * UserInfo, or an empty one (ID 0); GetUserInfoById and Login go through it. The UserTime queries
 * expose each user's activity end time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public partial class UserFactory
    {
        const string Columns = "UserName,Password,Email,QQ,Tel,PayeeName,Account,PayeeBank,Bank_Address,WebUrl,LastLoginIp,LastLoginTime,RegTime,Money,Status,CPADrate,CPSDrate,U_Group,Agent_Id,Member_Type,Integral";

        static SqlParameter[] Parameters(UserInfo u)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, u.UserName),
                Database.MakeInParam("@Password", SqlDbType.VarChar, 100, u.Password),
                Database.MakeInParam("@Email", SqlDbType.VarChar, 100, u.Email),
                Database.MakeInParam("@QQ", SqlDbType.VarChar, 50, u.QQ),
                Database.MakeInParam("@Tel", SqlDbType.VarChar, 50, u.Tel),
                Database.MakeInParam("@PayeeName", SqlDbType.VarChar, 50, u.PayeeName),
                Database.MakeInParam("@Account", SqlDbType.VarChar, 100, u.Account),
                Database.MakeInParam("@PayeeBank", SqlDbType.VarChar, 100, u.PayeeBank),
                Database.MakeInParam("@Bank_Address", SqlDbType.VarChar, 200, u.Bank_Address),
                Database.MakeInParam("@WebUrl", SqlDbType.VarChar, 200, u.WebUrl),
                Database.MakeInParam("@LastLoginIp", SqlDbType.VarChar, 50, u.LastLoginIp),
                Database.MakeInParam("@LastLoginTime", SqlDbType.DateTime, 8, u.LastLoginTime),
                Database.MakeInParam("@RegTime", SqlDbType.DateTime, 8, u.RegTime),
                Database.MakeInParam("@Money", SqlDbType.Decimal, 9, u.Money),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, u.Status),
                Database.MakeInParam("@CPADrate", SqlDbType.Int, 4, u.CPADrate),
                Database.MakeInParam("@CPSDrate", SqlDbType.Int, 4, u.CPSDrate),
                Database.MakeInParam("@U_Group", SqlDbType.Int, 4, u.U_Group),
                Database.MakeInParam("@Agent_Id", SqlDbType.Int, 4, u.Agent_Id),
                Database.MakeInParam("@Member_Type", SqlDbType.Int, 4, u.Member_Type),
                Database.MakeInParam("@Integral", SqlDbType.Int, 4, u.Integral),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, u.ID)
            };
        }

        /// <summary>
        /// Only the first row is read; with no rows the result keeps ID 0 and the UserInfo
        /// defaults.
        /// </summary>
        static UserInfo Read(DataTable dt)
        {
            UserInfo u = new UserInfo();
            if (dt.Rows.Count == 0) return u;
            DataRow r = dt.Rows[0];
            u.ID = Convert.ToInt32(r["ID"]);
            u.UserName = r["UserName"].ToString();
            u.Password = r["Password"].ToString();
            u.Email = r["Email"].ToString();
            u.QQ = r["QQ"].ToString();
            u.Tel = r["Tel"].ToString();
            u.PayeeName = r["PayeeName"].ToString();
            u.Account = r["Account"].ToString();
            u.PayeeBank = r["PayeeBank"].ToString();
            u.Bank_Address = r["Bank_Address"].ToString();
            u.WebUrl = r["WebUrl"].ToString();
            u.LastLoginIp = r["LastLoginIp"].ToString();
            // The date, money, status and rate columns must be non-NULL, since Convert throws on
            // DBNull; the last four columns map NULL to 0.
            u.LastLoginTime = Convert.ToDateTime(r["LastLoginTime"]);
            u.RegTime = Convert.ToDateTime(r["RegTime"]);
            u.Money = Convert.ToDecimal(r["Money"]);
            u.Status = Convert.ToInt32(r["Status"]);
            u.CPADrate = Convert.ToInt32(r["CPADrate"]);
            u.CPSDrate = Convert.ToInt32(r["CPSDrate"]);
            u.U_Group = r["U_Group"] == DBNull.Value ? 0 : Convert.ToInt32(r["U_Group"]);
            u.Agent_Id = r["Agent_Id"] == DBNull.Value ? 0 : Convert.ToInt32(r["Agent_Id"]);
            u.Member_Type = r["Member_Type"] == DBNull.Value ? 0 : Convert.ToInt32(r["Member_Type"]);
            u.Integral = r["Integral"] == DBNull.Value ? 0 : Convert.ToInt32(r["Integral"]);
            return u;
        }

        /// <summary>The user with this ID; an empty UserInfo (ID 0) when there is none.</summary>
        public static UserInfo GetUserInfoById(int id)
        {
            return Read(Database.ExecuteDataset(CommandType.Text, "SELECT * FROM ADUser WHERE ID=@ID",
                Database.MakeInParam("@ID", SqlDbType.Int, 4, id)).Tables[0]);
        }

        /// <summary>The user with this name and MD5 password; an empty UserInfo (ID 0) when there is none.</summary>
        public static UserInfo Login(string userName, string password)
        {
            // Both values are matched exactly, so pass the password in the same form as it is
            // stored.
            return Read(Database.ExecuteDataset(CommandType.Text, "SELECT * FROM ADUser WHERE UserName=@UserName AND Password=@Password",
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, userName),
                Database.MakeInParam("@Password", SqlDbType.VarChar, 100, password)).Tables[0]);
        }

        public static bool ExistsUserName(string userName)
        {
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM ADUser WHERE UserName=@UserName",
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, userName))) > 0;
        }

        /// <summary>Inserts the user; the new ID, or 0 when the name is taken.</summary>
        public static int AddUser(UserInfo u)
        {
            // Returns 0 before inserting anything when the name already exists.
            if (ExistsUserName(u.UserName)) return 0;
            // Turns the column list into matching parameter names, one per column.
            string values = "@" + Columns.Replace(",", ",@");
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO ADUser (" + Columns + ") VALUES (" + values + ")", Parameters(u));
            // The new ID is looked up by name, which depends on the uniqueness check above.
            int id = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT ID FROM ADUser WHERE UserName=@UserName",
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, u.UserName)));
            // the account's web site waits in the back office's site list (Manage/User/WebSiteList.aspx)
            if (!string.IsNullOrEmpty(u.WebUrl))
                WebSiteFactory.AddWebSite(new WebSiteInfo { Uid = id, SiteName = u.UserName, Domain = u.WebUrl.Replace("http://", ""), SiteType = (int)SiteType.游戏 });
            return id;
        }

        /// <summary>
        /// One page (from 0, 20 a page) of the accounts, newest first; uid (0 = any), agentId (Agent_Id, 0 = any),
        /// userName ("" = any) and status (999 = any) narrow it. total = all matching rows.
        /// </summary>
        public static DataTable GetUserList(int uid, int agentId, string userName, int status, int page, ref int total)
        {
            // "1=1" lets every optional filter below start with AND.
            string where = " FROM ADUser WHERE 1=1";
            if (uid > 0) where += " AND ID=@ID";
            if (agentId > 0) where += " AND Agent_Id=@Agent_Id";
            // Exact name match, not a LIKE search.
            if (!string.IsNullOrEmpty(userName)) where += " AND UserName=@UserName";
            if (status != 999) where += " AND Status=@Status";
            // All five parameters are bound whether or not the text uses them.
            SqlParameter[] parms = {
                Database.MakeInParam("@ID", SqlDbType.Int, 4, uid),
                Database.MakeInParam("@Agent_Id", SqlDbType.Int, 4, agentId),
                Database.MakeInParam("@UserName", SqlDbType.VarChar, 50, userName),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, status),
                Database.MakeInParam("@Skip", SqlDbType.Int, 4, page * 20)
            };
            // Count and page share the same where and parameters; page 2 skips 40 rows and returns
            // up to 20.
            total = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*)" + where, parms));
            return Database.ExecuteDataset(CommandType.Text, "SELECT *" + where + " ORDER BY ID DESC LIMIT @Skip,20", parms).Tables[0];
        }

        public static bool UpdateUserInfo(UserInfo u)
        {
            string set = "";
            // Builds "UserName=@UserName,Password=@Password,…"; the empty check puts commas only
            // between pairs.
            foreach (string c in Columns.Split(',')) set += (set == "" ? "" : ",") + c + "=@" + c;
            // Every column is overwritten, Password and Money included; true when the affected
            // count is above zero.
            return Database.ExecuteNonQuery(CommandType.Text, "UPDATE ADUser SET " + set + " WHERE ID=@ID", Parameters(u)) > 0;
        }

        /// <summary>Every user's activity end time (table UserTime: userid, endtime); orders completed before it cannot be deducted.</summary>
        public static DataTable getusertimeall()
        {
            return Database.ExecuteDataset(CommandType.Text, "SELECT userid,endtime FROM UserTime").Tables[0];
        }

        /// <summary>The user's activity end time as text; the earliest date when he has none.</summary>
        public static string getuserendtime(int userId)
        {
            // ExecuteScalar yields null when the user has no row and DBNull when endtime is NULL.
            object o = Database.ExecuteScalar(CommandType.Text, "SELECT endtime FROM UserTime WHERE userid=@userid",
                Database.MakeInParam("@userid", SqlDbType.Int, 4, userId));
            // Both null cases become DateTime.MinValue; ToString uses the current culture's
            // format.
            return (o == null || o == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(o)).ToString();
        }
    }
}

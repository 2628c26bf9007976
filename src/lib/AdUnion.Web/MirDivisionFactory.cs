/*
 * Stores and lists game divisions in the Mirdivision table. The insert and update SQL are built
 * from the Columns list and take their values from Parameters, which also carries @MD_Id for the
 * update's WHERE. The List helper serves six lookups by agent (GM_ID) or group (G_ID). Each can be
 * narrowed by an exact game type or a type fragment, and results are sorted by MD_Sort, then
 * MD_Id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class MirDivisionFactory
    {
        /// <summary>
        /// MD_Id is left out because the database assigns it and it only identifies rows for
        /// updates. MD_Sort is read for ordering but never written here.
        /// </summary>
        const string Columns = "GM_ID,G_ID,MD_Name,MD_IP,MD_Port,MD_PassWord,MD_XY,MD_Type,MD_NpcName,MD_Bili,MD_Url,MD_Pay,MD_Straus,MD_BZ,MD_Time,MD_Envir,MD_Encourage";

        static SqlParameter[] Parameters(MirDivisionInfo m)
        {
            // Null text in MD_XY, MD_BZ, MD_Envir and MD_Encourage is stored as an empty string.
            // The other text fields are passed as they are.
            return new SqlParameter[] {
                Database.MakeInParam("@GM_ID", SqlDbType.Int, 4, m.GM_ID),
                Database.MakeInParam("@G_ID", SqlDbType.VarChar, 50, m.G_ID),
                Database.MakeInParam("@MD_Name", SqlDbType.NVarChar, 100, m.MD_Name),
                Database.MakeInParam("@MD_IP", SqlDbType.VarChar, 50, m.MD_IP),
                Database.MakeInParam("@MD_Port", SqlDbType.VarChar, 10, m.MD_Port),
                Database.MakeInParam("@MD_PassWord", SqlDbType.VarChar, 100, m.MD_PassWord),
                Database.MakeInParam("@MD_XY", SqlDbType.VarChar, 200, m.MD_XY ?? ""),
                Database.MakeInParam("@MD_Type", SqlDbType.VarChar, 50, m.MD_Type),
                Database.MakeInParam("@MD_NpcName", SqlDbType.NVarChar, 100, m.MD_NpcName),
                Database.MakeInParam("@MD_Bili", SqlDbType.Int, 4, m.MD_Bili),
                Database.MakeInParam("@MD_Url", SqlDbType.VarChar, 200, m.MD_Url),
                Database.MakeInParam("@MD_Pay", SqlDbType.Text, 0, m.MD_Pay),
                Database.MakeInParam("@MD_Straus", SqlDbType.Int, 4, m.MD_Straus),
                Database.MakeInParam("@MD_BZ", SqlDbType.NVarChar, 200, m.MD_BZ ?? ""),
                Database.MakeInParam("@MD_Time", SqlDbType.DateTime, 8, m.MD_Time),
                Database.MakeInParam("@MD_Envir", SqlDbType.NVarChar, 500, m.MD_Envir ?? ""),
                Database.MakeInParam("@MD_Encourage", SqlDbType.VarChar, 500, m.MD_Encourage ?? ""),
                Database.MakeInParam("@MD_Id", SqlDbType.Int, 4, m.MD_Id)
            };
        }

        /// <summary>The division with this id; an empty one (GM_ID 0) when there is none.</summary>
        public static MirDivisionInfo GetMDbyid(int id)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Mirdivision WHERE MD_Id=@MD_Id",
                Database.MakeInParam("@MD_Id", SqlDbType.Int, 4, id)).Tables[0];
            MirDivisionInfo m = new MirDivisionInfo();
            // A missing id returns a default MirDivisionInfo whose GM_ID and MD_Id are 0, not
            // null.
            if (dt.Rows.Count == 0) return m;
            DataRow r = dt.Rows[0];
            m.MD_Id = Convert.ToInt32(r["MD_Id"]);
            m.GM_ID = Convert.ToInt32(r["GM_ID"]);
            m.G_ID = r["G_ID"].ToString();
            m.MD_Name = r["MD_Name"].ToString();
            m.MD_IP = r["MD_IP"].ToString();
            m.MD_Port = r["MD_Port"].ToString();
            m.MD_PassWord = r["MD_PassWord"].ToString();
            m.MD_XY = r["MD_XY"].ToString();
            m.MD_Type = r["MD_Type"].ToString();
            m.MD_NpcName = r["MD_NpcName"].ToString();
            m.MD_Bili = Convert.ToInt32(r["MD_Bili"]);
            m.MD_Url = r["MD_Url"].ToString();
            m.MD_Pay = r["MD_Pay"].ToString();
            m.MD_Straus = Convert.ToInt32(r["MD_Straus"]);
            m.MD_BZ = r["MD_BZ"].ToString();
            m.MD_Time = Convert.ToDateTime(r["MD_Time"]);
            m.MD_Envir = r["MD_Envir"].ToString();
            m.MD_Encourage = r["MD_Encourage"].ToString();
            return m;
        }

        /// <summary>Inserts the division; its new MD_Id.</summary>
        public static int MD_add(MirDivisionInfo m)
        {
            // Produces "@GM_ID,@G_ID,...,@MD_Encourage", one placeholder per column in the same
            // order.
            string values = "@" + Columns.Replace(",", ",@");
            // @@IDENTITY returns the last identity value made in this session, here the new MD_Id.
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "INSERT INTO Mirdivision (" + Columns + ") VALUES (" + values + "); SELECT @@IDENTITY", Parameters(m)));
        }

        /// <summary>Saves the division; the rows changed.</summary>
        public static int MD_edit(MirDivisionInfo m)
        {
            string set = "";
            // Produces "GM_ID=@GM_ID,G_ID=@G_ID,...", so every listed column is overwritten from
            // m, including ones the caller left unchanged.
            foreach (string c in Columns.Split(',')) set += (set == "" ? "" : ",") + c + "=@" + c;
            // Returns 0 when no division has m.MD_Id.
            return Database.ExecuteNonQuery(CommandType.Text, "UPDATE Mirdivision SET " + set + " WHERE MD_Id=@MD_Id", Parameters(m));
        }

        public static void DeleteMDbyid(int id)
        {
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM Mirdivision WHERE MD_Id=@MD_Id", Database.MakeInParam("@MD_Id", SqlDbType.Int, 4, id));
        }

        /// <summary>Whether a division matches the given condition.</summary>
        public static bool MirExists(string where)
        {
            // The condition text follows WHERE as given, so the caller supplies a complete SQL
            // condition.
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Mirdivision WHERE " + where)) > 0;
        }

        static DataTable List(string where, string gm, object key, string type)
        {
            // gm names the column to match, GM_ID or G_ID, and the key is sent as text. @Type is
            // always supplied, even when the where fragment does not use it.
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Mirdivision WHERE " + gm + "=@Key" + where + " ORDER BY MD_Sort, MD_Id",
                Database.MakeInParam("@Key", SqlDbType.VarChar, 50, key.ToString()),
                Database.MakeInParam("@Type", SqlDbType.VarChar, 50, type)).Tables[0];
        }

        /// <summary>An agent's divisions.</summary>
        public static DataTable GetMDbyGmid(int gmid) { return List("", "GM_ID", gmid, ""); }

        /// <summary>An agent's divisions of one game type.</summary>
        public static DataTable GetMDbyGmidtype(int gmid, string type) { return List(" AND MD_Type=@Type", "GM_ID", gmid, type); }

        /// <summary>An agent's divisions whose game type holds the fragment.</summary>
        public static DataTable GetMDbyGmidtypelike(int gmid, string type) { return List(" AND MD_Type LIKE @Type", "GM_ID", gmid, "%" + type + "%"); }

        /// <summary>A group's divisions.</summary>
        public static DataTable GetMdbyGID(int gid) { return List("", "G_ID", gid, ""); }

        /// <summary>
        /// Returns a group's divisions of exactly this game type.
        /// </summary>
        public static DataTable GetMdbyGID(int gid, string type) { return List(" AND MD_Type=@Type", "G_ID", gid, type); }

        /// <summary>
        /// The type is wrapped in %, so "mir" matches "mir2". A % or _ inside type also acts as a
        /// wildcard.
        /// </summary>
        public static DataTable GetMDbyGIDtypelike(int gid, string type) { return List(" AND MD_Type LIKE @Type", "G_ID", gid, "%" + type + "%"); }
    }
}

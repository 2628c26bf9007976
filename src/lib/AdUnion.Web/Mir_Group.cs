/*
 * Active record for one group row: the properties hold the row, GetModel fills them from the
 * database, and Add and Update write them back through Parameters. Parameters binds all six values
 * every time, so set every property before calling Add or Update; the INSERT leaves G_ID to the
 * table. Delete removes nothing while MirDivisionFactory still finds divisions under the group.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    /// <summary>An agent's group of divisions (table Mir_Group), with its own data access.</summary>
    public class Mir_Group
    {
        public int G_ID { get; set; }
        public string G_Name { get; set; } = "";
        public int Uid { get; set; }
        public string G_Url { get; set; } = "";
        public string G_WebName { get; set; } = "";
        public DateTime G_AddTime { get; set; } = DateTime.Now;

        SqlParameter[] Parameters()
        {
            return new SqlParameter[] {
                Database.MakeInParam("@G_Name", SqlDbType.NVarChar, 100, G_Name),
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, Uid),
                Database.MakeInParam("@G_Url", SqlDbType.VarChar, 200, G_Url),
                Database.MakeInParam("@G_WebName", SqlDbType.NVarChar, 100, G_WebName),
                Database.MakeInParam("@G_AddTime", SqlDbType.DateTime, 8, G_AddTime),
                Database.MakeInParam("@G_ID", SqlDbType.Int, 4, G_ID)
            };
        }

        /// <summary>The groups matching the condition (which may end in "order by ...").</summary>
        public DataSet GetList(string where)
        {
            // The condition is pasted into the SQL text unchanged, so it must be a complete
            // predicate, such as "G_ID=5" or "Uid=3 order by G_ID desc".
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Mir_Group WHERE " + where);
        }

        /// <summary>Fills this instance from the group with this id.</summary>
        public void GetModel(int gid)
        {
            DataTable dt = GetList("G_ID=" + gid).Tables[0];
            // With no match the instance keeps its current values and no error is raised, so a
            // fresh instance stays at G_ID 0.
            if (dt.Rows.Count == 0) return;
            DataRow r = dt.Rows[0];
            G_ID = Convert.ToInt32(r["G_ID"]);
            G_Name = r["G_Name"].ToString();
            Uid = Convert.ToInt32(r["Uid"]);
            G_Url = r["G_Url"].ToString();
            G_WebName = r["G_WebName"].ToString();
            G_AddTime = Convert.ToDateTime(r["G_AddTime"]);
        }

        public void Add()
        {
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO Mir_Group (G_Name,Uid,G_Url,G_WebName,G_AddTime) VALUES (@G_Name,@Uid,@G_Url,@G_WebName,@G_AddTime)", Parameters());
        }

        public void Update()
        {
            // Rewrites every column, G_AddTime included, from the properties, so load with
            // GetModel first when changing one field.
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE Mir_Group SET G_Name=@G_Name,Uid=@Uid,G_Url=@G_Url,G_WebName=@G_WebName,G_AddTime=@G_AddTime WHERE G_ID=@G_ID", Parameters());
        }

        /// <summary>Deletes the group; false (and nothing deleted) while it still holds divisions.</summary>
        public bool Delete(int gid)
        {
            // Returns before any delete when at least one division row refers to gid.
            if (MirDivisionFactory.GetMdbyGID(gid).Rows.Count > 0) return false;
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM Mir_Group WHERE G_ID=@G_ID", Database.MakeInParam("@G_ID", SqlDbType.Int, 4, gid));
            return true;
        }
    }
}

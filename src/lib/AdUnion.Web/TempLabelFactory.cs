/*
 * Reads and writes template labels. Parameters binds a TempLabel for both ADD and Update, and Get
 * maps one row back. ADD and Update return the affected row count, which is 0 when Update finds no
 * such ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class TempLabelFactory
    {
        static SqlParameter[] Parameters(TempLabel tl)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@Title", SqlDbType.NVarChar, 100, tl.Title),
                Database.MakeInParam("@Content", SqlDbType.NText, 0, tl.Content),
                Database.MakeInParam("@Info", SqlDbType.NVarChar, 200, tl.Info),
                Database.MakeInParam("@Sort", SqlDbType.Int, 4, tl.Sort),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, tl.ID)
            };
        }

        public static int ADD(TempLabel tl)
        {
            // Returns the number of rows affected, not the new ID.
            return Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO TempLabel (Title,Content,Info,Sort) VALUES (@Title,@Content,@Info,@Sort)", Parameters(tl));
        }

        public static int Update(TempLabel tl)
        {
            // Overwrites all four columns from the object.
            return Database.ExecuteNonQuery(CommandType.Text, "UPDATE TempLabel SET Title=@Title,Content=@Content,Info=@Info,Sort=@Sort WHERE ID=@ID", Parameters(tl));
        }

        /// <summary>The label with this id; an empty one (ID 0) when there is none.</summary>
        public static TempLabel Get(int id)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM TempLabel WHERE ID=@ID", Database.MakeInParam("@ID", SqlDbType.Int, 4, id)).Tables[0];
            TempLabel tl = new TempLabel();
            // No match gives ID 0 and empty strings, so callers test ID rather than null.
            if (dt.Rows.Count == 0) return tl;
            DataRow r = dt.Rows[0];
            tl.ID = Convert.ToInt32(r["ID"]);
            tl.Title = r["Title"].ToString();
            tl.Content = r["Content"].ToString();
            tl.Info = r["Info"].ToString();
            tl.Sort = Convert.ToInt32(r["Sort"]);
            return tl;
        }
    }
}

/*
 * Reads and writes the game templates in the GameModel table, keyed by gamebs. Add and Update
 * build their SQL from the Columns list and share the values from Parameters. A new column
 * therefore needs an entry in both places, plus a mapping in GetModelbybs.
 */
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class GameModelFactory
    {
        /// <summary>The game templates matching the condition.</summary>
        public static DataSet GetList(string where)
        {
            // The condition text goes after WHERE as given, so the caller must pass a complete SQL
            // condition. An empty string leaves a statement that ends in WHERE.
            return Database.ExecuteDataset(CommandType.Text, "SELECT * FROM GameModel WHERE " + where);
        }

        /// <summary>
        /// Lists every column except the key gamebs. Add puts gamebs in front, and Update uses it
        /// only in its WHERE clause.
        /// </summary>
        const string Columns = "gamename,gamejob,dbname,dbport,dbuser,sqltype,tablename,userfield,moneyfield,gamestatus";

        static SqlParameter[] Parameters(GameModel m)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@gamebs", SqlDbType.VarChar, 50, m.gamebs),
                Database.MakeInParam("@gamename", SqlDbType.VarChar, 100, m.gamename),
                Database.MakeInParam("@gamejob", SqlDbType.VarChar, 200, m.gamejob),
                Database.MakeInParam("@dbname", SqlDbType.VarChar, 100, m.dbname),
                Database.MakeInParam("@dbport", SqlDbType.VarChar, 10, m.dbport),
                Database.MakeInParam("@dbuser", SqlDbType.VarChar, 100, m.dbuser),
                Database.MakeInParam("@sqltype", SqlDbType.VarChar, 20, m.sqltype),
                Database.MakeInParam("@tablename", SqlDbType.VarChar, 100, m.tablename),
                Database.MakeInParam("@userfield", SqlDbType.VarChar, 100, m.userfield),
                Database.MakeInParam("@moneyfield", SqlDbType.VarChar, 100, m.moneyfield),
                Database.MakeInParam("@gamestatus", SqlDbType.Int, 4, m.gamestatus)
            };
        }

        /// <summary>The template of this game id; an empty one (gamebs "") when there is none.</summary>
        public static GameModel GetModelbybs(string gamebs)
        {
            GameModel m = new GameModel();
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM GameModel WHERE gamebs=@gamebs",
                Database.MakeInParam("@gamebs", SqlDbType.VarChar, 50, gamebs)).Tables[0];
            // When nothing matches, the method returns a template with gamebs "" instead of null.
            if (dt.Rows.Count == 0) return m;
            DataRow r = dt.Rows[0];
            m.gamebs = r["gamebs"].ToString();
            m.gamename = r["gamename"].ToString();
            m.gamejob = r["gamejob"].ToString();
            m.dbname = r["dbname"].ToString();
            m.dbport = r["dbport"].ToString();
            m.dbuser = r["dbuser"].ToString();
            m.sqltype = r["sqltype"].ToString();
            m.tablename = r["tablename"].ToString();
            m.userfield = r["userfield"].ToString();
            m.moneyfield = r["moneyfield"].ToString();
            // This is a direct unboxing cast, so the column must come back as a 32-bit integer.
            // The other fields go through ToString.
            m.gamestatus = (int)r["gamestatus"];
            return m;
        }

        public static void Add(GameModel m)
        {
            // Replace turns "gamename,gamejob,..." into "gamename,@gamejob,...". With the "@"
            // written before it, the values read "@gamebs,@gamename,@gamejob,...".
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO GameModel (gamebs," + Columns + ") VALUES (@gamebs,@" + Columns.Replace(",", ",@") + ")", Parameters(m));
        }

        public static void Update(GameModel m)
        {
            string set = "";
            // Builds "gamename=@gamename,gamejob=@gamejob,...", with a comma before every pair
            // except the first. gamebs itself is never changed.
            foreach (string c in Columns.Split(',')) set += (set == "" ? "" : ",") + c + "=@" + c;
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE GameModel SET " + set + " WHERE gamebs=@gamebs", Parameters(m));
        }

        public static void Delete(string gamebs)
        {
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM GameModel WHERE gamebs=@gamebs",
                Database.MakeInParam("@gamebs", SqlDbType.VarChar, 50, gamebs));
        }
    }
}

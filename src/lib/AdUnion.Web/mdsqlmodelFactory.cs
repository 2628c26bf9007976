/*
 * Reads and writes the mdsql row keyed by mdid through Database. GetModel maps the first matching
 * row or returns a blank model with mdid 0. Add and Update share the nine parameters from
 * Parameters, and Update finds its row by the model's own mdid rather than by a separate key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class mdsqlmodelFactory
    {
        static SqlParameter[] Parameters(mdsqlmodel m)
        {
            // A null sqlquery is sent as "" rather than NULL; the Text parameter gets size 0, so
            // no length is set.
            return new SqlParameter[] {
                Database.MakeInParam("@mdid", SqlDbType.Int, 4, m.mdid),
                Database.MakeInParam("@dbname", SqlDbType.VarChar, 100, m.dbname),
                Database.MakeInParam("@dbmoneyname", SqlDbType.VarChar, 100, m.dbmoneyname),
                Database.MakeInParam("@dbuser", SqlDbType.VarChar, 100, m.dbuser),
                Database.MakeInParam("@dbport", SqlDbType.VarChar, 10, m.dbport),
                Database.MakeInParam("@dbpass", SqlDbType.VarChar, 100, m.dbpass),
                Database.MakeInParam("@sqltype", SqlDbType.VarChar, 20, m.sqltype),
                Database.MakeInParam("@sqlquery", SqlDbType.Text, 0, m.sqlquery ?? ""),
                Database.MakeInParam("@gamevip", SqlDbType.Int, 4, m.gamevip)
            };
        }

        /// <summary>The division's game database; an empty one (mdid 0) when it has none.</summary>
        public static mdsqlmodel GetModel(int mdid)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM mdsql WHERE mdid=@mdid",
                Database.MakeInParam("@mdid", SqlDbType.Int, 4, mdid)).Tables[0];
            mdsqlmodel m = new mdsqlmodel();
            // Callers can test mdid == 0 to see that the division has no game database row.
            if (dt.Rows.Count == 0) return m;
            DataRow r = dt.Rows[0];
            m.mdid = Convert.ToInt32(r["mdid"]);
            m.dbname = r["dbname"].ToString();
            m.dbmoneyname = r["dbmoneyname"].ToString();
            m.dbuser = r["dbuser"].ToString();
            m.dbport = r["dbport"].ToString();
            m.dbpass = r["dbpass"].ToString();
            m.sqltype = r["sqltype"].ToString();
            m.sqlquery = r["sqlquery"].ToString();
            m.gamevip = Convert.ToInt32(r["gamevip"]);
            return m;
        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell how many rows were written; database errors
        /// still propagate as exceptions.
        /// </summary>
        public static void Add(mdsqlmodel m)
        {
            Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO mdsql (mdid,dbname,dbmoneyname,dbuser,dbport,dbpass,sqltype,sqlquery,gamevip) VALUES (@mdid,@dbname,@dbmoneyname,@dbuser,@dbport,@dbpass,@sqltype,@sqlquery,@gamevip)", Parameters(m));
        }

        public static void Update(mdsqlmodel m)
        {
            // Matches zero rows silently when no row has this mdid; nothing is inserted in that
            // case.
            Database.ExecuteNonQuery(CommandType.Text, "UPDATE mdsql SET dbname=@dbname,dbmoneyname=@dbmoneyname,dbuser=@dbuser,dbport=@dbport,dbpass=@dbpass,sqltype=@sqltype,sqlquery=@sqlquery,gamevip=@gamevip WHERE mdid=@mdid", Parameters(m));
        }
    }
}

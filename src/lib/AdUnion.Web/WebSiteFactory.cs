/*
 * Loads, inserts and updates WebSite rows as WebSiteInfo objects through Database. Insert and
 * update share the parameter list from Parameters; the lookup maps the first row by column name
 * and returns a blank object when none matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class WebSiteFactory
    {
        static SqlParameter[] Parameters(WebSiteInfo w)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@Uid", SqlDbType.Int, 4, w.Uid),
                Database.MakeInParam("@SiteName", SqlDbType.NVarChar, 100, w.SiteName),
                Database.MakeInParam("@Domain", SqlDbType.VarChar, 200, w.Domain),
                Database.MakeInParam("@Description", SqlDbType.NVarChar, 500, w.Description),
                Database.MakeInParam("@SiteType", SqlDbType.Int, 4, w.SiteType),
                Database.MakeInParam("@AddTime", SqlDbType.DateTime, 8, w.AddTime),
                Database.MakeInParam("@Status", SqlDbType.Int, 4, w.Status),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, w.ID)
            };
        }

        public static int AddWebSite(WebSiteInfo w)
        {
            // Runs the insert and a query for the new key in one batch; ExecuteScalar returns that
            // value, which is converted to int as the new ID.
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text,
                "INSERT INTO WebSite (Uid,SiteName,Domain,Description,SiteType,AddTime,Status) VALUES (@Uid,@SiteName,@Domain,@Description,@SiteType,@AddTime,@Status); SELECT LAST_INSERT_ID()", Parameters(w)));
        }

        /// <summary>The site with this ID; an empty one (ID 0) when there is none.</summary>
        public static WebSiteInfo GetWebSiteInfoById(int id)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM WebSite WHERE ID=@ID",
                Database.MakeInParam("@ID", SqlDbType.Int, 4, id)).Tables[0];
            WebSiteInfo w = new WebSiteInfo();
            if (dt.Rows.Count == 0) return w;
            DataRow r = dt.Rows[0];
            // These direct casts need the columns to come back non-NULL and as 32-bit integers.
            w.ID = (int)r["ID"];
            w.Uid = (int)r["Uid"];
            w.SiteName = r["SiteName"].ToString();
            w.Domain = r["Domain"].ToString();
            w.Description = r["Description"].ToString();
            w.SiteType = (int)r["SiteType"];
            w.AddTime = Convert.ToDateTime(r["AddTime"]);
            w.Status = (int)r["Status"];
            return w;
        }

        public static bool UpdateWebSite(WebSiteInfo w)
        {
            // True when a row with w.ID was updated; every column, AddTime included, is
            // overwritten from w.
            return Database.ExecuteNonQuery(CommandType.Text,
                "UPDATE WebSite SET Uid=@Uid,SiteName=@SiteName,Domain=@Domain,Description=@Description,SiteType=@SiteType,AddTime=@AddTime,Status=@Status WHERE ID=@ID", Parameters(w)) > 0;
        }
    }
}

/*
 * Reads and writes rows of the WebInfo table as WebInfo objects through Database. The two lookups
 * pass a fixed WHERE fragment and one parameter to Get, which maps the first matching row. Add and
 * UpdateWebInfo share one parameter list built by Parameters, so every column is written on both
 * paths. Add takes the ID from the object rather than letting the table generate one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class WebInfoFactory
    {
        /// <summary>The site whose Domain is the given host; an empty WebInfo (ID 0) when none is.</summary>
        public static WebInfo GetWebInfoBystring(string domain)
        {
            // The match follows the database's own text comparison rules, so the caller must
            // supply the host in the form stored in Domain.
            return Get("Domain=@Domain", Database.MakeInParam("@Domain", SqlDbType.VarChar, 500, domain));
        }

        /// <summary>The site with this ID; an empty WebInfo (ID 0) when none is.</summary>
        public static WebInfo GetWebInfoById(int id)
        {
            return Get("ID=@ID", Database.MakeInParam("@ID", SqlDbType.Int, 4, id));
        }

        /// <summary>Inserts a site row with the given ID (a promoter's site has his user ID).</summary>
        public static int Add(WebInfo info)
        {
            // Returns the number of rows inserted.
            return Database.ExecuteNonQuery(CommandType.Text, "INSERT INTO [WebInfo] (ID,Domain,Name,Code,Footer,JSQQ,KFQQ,Phone,TemplateID,LogoPath,PayUrl) VALUES (@ID,@Domain,@Name,@Code,@Footer,@JSQQ,@KFQQ,@Phone,@TemplateID,@LogoPath,@PayUrl)", Parameters(info));
        }

        public static bool UpdateWebInfo(WebInfo info)
        {
            // False when no row has info.ID, since nothing is inserted in that case.
            return Database.ExecuteNonQuery(CommandType.Text, "UPDATE [WebInfo] SET Domain=@Domain,Name=@Name,Code=@Code,Footer=@Footer,JSQQ=@JSQQ,KFQQ=@KFQQ,Phone=@Phone,TemplateID=@TemplateID,LogoPath=@LogoPath,PayUrl=@PayUrl WHERE ID=@ID", Parameters(info)) > 0;
        }

        static SqlParameter[] Parameters(WebInfo info)
        {
            return new SqlParameter[] {
                Database.MakeInParam("@ID", SqlDbType.Int, 4, info.ID),
                Database.MakeInParam("@Domain", SqlDbType.VarChar, 500, info.Domain),
                Database.MakeInParam("@Name", SqlDbType.NVarChar, 100, info.Name),
                Database.MakeInParam("@Code", SqlDbType.NText, 0, info.Code),
                Database.MakeInParam("@Footer", SqlDbType.NText, 0, info.Footer),
                Database.MakeInParam("@JSQQ", SqlDbType.NVarChar, 500, info.Jsqq),
                Database.MakeInParam("@KFQQ", SqlDbType.NVarChar, 500, info.Kfqq),
                Database.MakeInParam("@Phone", SqlDbType.VarChar, 50, info.Phone),
                Database.MakeInParam("@TemplateID", SqlDbType.VarChar, 50, info.TemplateId),
                Database.MakeInParam("@LogoPath", SqlDbType.VarChar, 200, info.LogoPath),
                Database.MakeInParam("@PayUrl", SqlDbType.VarChar, 200, info.PayUrl)
            };
        }

        static WebInfo Get(string where, SqlParameter parm)
        {
            // The where text is concatenated into the SQL, so only the fixed fragments above pass
            // through it; the looked-up value itself travels as a parameter.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM [WebInfo] WHERE " + where, parm).Tables[0];
            WebInfo info = new WebInfo();
            // No match returns the blank object with ID 0 that the lookups promise.
            if (dt.Rows.Count == 0) return info;
            DataRow row = dt.Rows[0];
            info.ID = Convert.ToInt32(row["ID"]);
            // ToString on a NULL column gives "", so nullable text columns map to empty strings.
            info.Domain = row["Domain"].ToString();
            info.Name = row["Name"].ToString();
            info.Code = row["Code"].ToString();
            info.Footer = row["Footer"].ToString();
            info.Jsqq = row["JSQQ"].ToString();
            info.Kfqq = row["KFQQ"].ToString();
            info.Phone = row["Phone"].ToString();
            info.TemplateId = row["TemplateID"].ToString();
            info.LogoPath = row["LogoPath"].ToString();
            info.PayUrl = row["PayUrl"].ToString();
            return info;
        }
    }
}

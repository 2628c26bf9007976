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
            return Get("Domain=@Domain", Database.MakeInParam("@Domain", SqlDbType.VarChar, 500, domain));
        }

        /// <summary>The site with this ID; an empty WebInfo (ID 0) when none is.</summary>
        public static WebInfo GetWebInfoById(int id)
        {
            return Get("ID=@ID", Database.MakeInParam("@ID", SqlDbType.Int, 4, id));
        }

        static WebInfo Get(string where, SqlParameter parm)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM [WebInfo] WHERE " + where, parm).Tables[0];
            WebInfo info = new WebInfo();
            if (dt.Rows.Count == 0) return info;
            DataRow row = dt.Rows[0];
            info.ID = Convert.ToInt32(row["ID"]);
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

/*
 * Stores, reads and deletes ads in the Ads table. Add and Update share one parameter set built by
 * Parameters, so its names must match both statements. GetInfo maps the Title and Price columns
 * back onto AdsName and Prices. DelAds also removes the ad's AdsPic row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using OKXR.Common;

namespace AdUnion.Web
{
    public class AdsFactory
    {
        static SqlParameter[] Parameters(AdsInfo a)
        {
            // @ID is read only by the UPDATE. The INSERT ignores it, so a new ad's ID can stay at
            // 0.
            return new SqlParameter[] {
                Database.MakeInParam("@Title", SqlDbType.NVarChar, 100, a.AdsName),
                Database.MakeInParam("@Description", SqlDbType.NVarChar, 500, a.Description),
                Database.MakeInParam("@Href", SqlDbType.VarChar, 500, a.Href),
                Database.MakeInParam("@AdvertisersId", SqlDbType.Int, 4, a.AdvertisersId),
                Database.MakeInParam("@AddTime", SqlDbType.DateTime, 8, a.AddTime),
                Database.MakeInParam("@Price", SqlDbType.Decimal, 9, a.Prices),
                Database.MakeInParam("@TargetType", SqlDbType.VarChar, 200, a.TargetType),
                Database.MakeInParam("@AdsStatus", SqlDbType.Int, 4, (int)a.AdsStatus),
                Database.MakeInParam("@ID", SqlDbType.Int, 4, a.ID)
            };
        }

        /// <summary>Adds the ad; its new ID.</summary>
        public static int Add(AdsInfo a)
        {
            // The insert and LAST_INSERT_ID() run in one batch, so the scalar is the new row's ID,
            // converted from whatever numeric type the database returns.
            return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text,
                "INSERT INTO Ads (Title,Description,Href,AdvertisersId,AddTime,Price,TargetType,AdsStatus) VALUES (@Title,@Description,@Href,@AdvertisersId,@AddTime,@Price,@TargetType,@AdsStatus); SELECT LAST_INSERT_ID()", Parameters(a)));
        }

        /// <summary>
        /// True when the statement reports at least one affected row; false when no ad has that ID.
        /// </summary>
        public static bool Update(AdsInfo a)
        {
            return Database.ExecuteNonQuery(CommandType.Text,
                "UPDATE Ads SET Title=@Title,Description=@Description,Href=@Href,AdvertisersId=@AdvertisersId,AddTime=@AddTime,Price=@Price,TargetType=@TargetType,AdsStatus=@AdsStatus WHERE ID=@ID", Parameters(a)) > 0;
        }

        /// <summary>The ad with this id; an empty one (ID 0) when there is none.</summary>
        public static AdsInfo GetInfo(int id)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM Ads WHERE ID=@ID", Database.MakeInParam("@ID", SqlDbType.Int, 4, id)).Tables[0];
            AdsInfo a = new AdsInfo();
            // A missing ad gives an AdsInfo with ID 0 and default values, not null, so callers
            // test ID.
            if (dt.Rows.Count == 0) return a;
            DataRow r = dt.Rows[0];
            a.ID = Convert.ToInt32(r["ID"]);
            a.AdsName = r["Title"].ToString();
            a.Description = r["Description"].ToString();
            a.Href = r["Href"].ToString();
            a.AdvertisersId = Convert.ToInt32(r["AdvertisersId"]);
            a.AddTime = Convert.ToDateTime(r["AddTime"]);
            a.Prices = Convert.ToDecimal(r["Price"]);
            a.TargetType = r["TargetType"].ToString();
            a.AdsStatus = (AdsStatusEnum)Convert.ToInt32(r["AdsStatus"]);
            return a;
        }

        /// <summary>Deletes the ad and its picture row.</summary>
        public static void DelAds(int id)
        {
            // AdsPic rows use PicId equal to the ad's ID, so both deletes bind the same @ID.
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM Ads WHERE ID=@ID; DELETE FROM AdsPic WHERE PicId=@ID", Database.MakeInParam("@ID", SqlDbType.Int, 4, id));
        }
    }
}

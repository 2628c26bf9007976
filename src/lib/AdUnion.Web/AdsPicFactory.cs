using System.Data;
using System.IO;
using System.Web;
using OKXR.Common;
using OKXR.Utils;

namespace AdUnion.Web
{
    public class AdsPicFactory
    {
        /// <summary>The picture of this ad; an empty one when it has none.</summary>
        public static AdsPicInfo GetInfo(int id)
        {
            return GetInfoADID(id) ?? new AdsPicInfo();
        }

        /// <summary>The picture of this ad; null when it has none.</summary>
        public static AdsPicInfo GetInfoADID(int adsId)
        {
            DataTable dt = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM AdsPic WHERE PicId=@PicId",
                Database.MakeInParam("@PicId", SqlDbType.Int, 4, adsId)).Tables[0];
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            AdsPicInfo a = new AdsPicInfo();
            a.PicId = (int)r["PicId"];
            a.AdsPicPath = r["AdsPicPath"].ToString();
            a.SizeX = (int)r["SizeX"];
            a.SizeY = (int)r["SizeY"];
            return a;
        }

        /// <summary>Saves the picture posted in the file field as /images/ads/&lt;adsId&gt;&lt;ext&gt; and records it, with its
        /// width and height, as the ad's picture; nothing when no file was posted.</summary>
        public static void SaveAdsPic(int adsId, string fileField)
        {
            HttpPostedFile file = HttpContext.Current.Request.Files[fileField];
            if (file == null || file.ContentLength == 0) return;
            string path = "/images/ads/" + adsId + Path.GetExtension(file.FileName).ToLower();
            string full = FileHelp.MapPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            file.SaveAs(full);
            int x, y;
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(full))
            {
                x = img.Width;
                y = img.Height;
            }
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM AdsPic WHERE PicId=@PicId; INSERT INTO AdsPic (PicId,AdsPicPath,SizeX,SizeY) VALUES (@PicId,@AdsPicPath,@SizeX,@SizeY)",
                Database.MakeInParam("@PicId", SqlDbType.Int, 4, adsId),
                Database.MakeInParam("@AdsPicPath", SqlDbType.VarChar, 200, path),
                Database.MakeInParam("@SizeX", SqlDbType.Int, 4, x),
                Database.MakeInParam("@SizeY", SqlDbType.Int, 4, y));
        }
    }
}

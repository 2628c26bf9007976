namespace AdUnion.Web
{
    /// <summary>An ad's picture (table AdsPic; PicId = Ads.ID).</summary>
    public class AdsPicInfo
    {
        public int PicId { get; set; }
        public string AdsPicPath { get; set; } = "";
        public int SizeX { get; set; }
        public int SizeY { get; set; }
    }
}

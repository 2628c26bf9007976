using System;

namespace AdUnion.Web
{
    /// <summary>An advertisement (table Ads; its name is the Title column, its price the Price column).</summary>
    public class AdsInfo
    {
        public int ID { get; set; }
        public string AdsName { get; set; } = "";
        public string Description { get; set; } = "";
        public string Href { get; set; } = "";
        public int AdvertisersId { get; set; }
        public DateTime AddTime { get; set; } = DateTime.Now;
        public decimal Prices { get; set; }
        /// <summary>The SiteType values the ad is shown on, comma-separated.</summary>
        public string TargetType { get; set; } = "";
        public AdsStatusEnum AdsStatus { get; set; }
    }
}

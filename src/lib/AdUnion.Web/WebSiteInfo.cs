/*
 * Holds one WebSite row as settable properties; strings default to "" and AddTime to the moment of
 * construction.
 */
using System;

namespace AdUnion.Web
{
    /// <summary>One WebSite row: a web site a merchant registered.</summary>
    public class WebSiteInfo
    {
        public int ID { get; set; }
        public int Uid { get; set; }
        public string SiteName { get; set; } = "";
        public string Domain { get; set; } = "";
        public string Description { get; set; } = "";
        public int SiteType { get; set; }
        public DateTime AddTime { get; set; } = DateTime.Now;
        /// <summary>
        /// Holds a WebSiteStatus value.
        /// </summary>
        public int Status { get; set; }
    }
}

using System;

namespace AdUnion.Web
{
    /// <summary>One site (the platform's own is ID 1; a promoter's white-label site has his user ID).</summary>
    public class WebInfo
    {
        public int ID { get; set; }
        public string Domain { get; set; } = "";
        public string Name { get; set; } = "";
        public string Code { get; set; } = "";
        public string Footer { get; set; } = "";
        public string Jsqq { get; set; } = "";
        public string Kfqq { get; set; } = "";
        public string Phone { get; set; } = "";
        public string TemplateId { get; set; } = "";
        public string LogoPath { get; set; } = "";
        public string PayUrl { get; set; } = "";
    }
}

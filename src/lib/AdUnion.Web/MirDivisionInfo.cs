/*
 * Plain data holder for one division row. Every string defaults to empty and G_ID to "0", so an
 * unfilled instance has no null text; MD_Time defaults to the moment the instance is built.
 */
using System;

namespace AdUnion.Web
{
    /// <summary>One Mirdivision row: an agent's game server ("division") and the gateway on it.</summary>
    public class MirDivisionInfo
    {
        public int MD_Id { get; set; }
        public int GM_ID { get; set; }
        /// <summary>
        /// G_ID is text here, while Mir_Group.G_ID is an int, so convert one side before comparing
        /// the two.
        /// </summary>
        public string G_ID { get; set; } = "0";
        public string MD_Name { get; set; } = "";
        public string MD_IP { get; set; } = "";
        public string MD_Port { get; set; } = "";
        public string MD_PassWord { get; set; } = "";
        public string MD_XY { get; set; } = "";
        public string MD_Type { get; set; } = "";
        public string MD_NpcName { get; set; } = "";
        public int MD_Bili { get; set; }
        public string MD_Url { get; set; } = "";
        public string MD_Pay { get; set; } = "";
        public int MD_Straus { get; set; }
        public string MD_BZ { get; set; } = "";
        public DateTime MD_Time { get; set; } = DateTime.Now;
        public string MD_Envir { get; set; } = "";
        public string MD_Encourage { get; set; } = "";
    }
}

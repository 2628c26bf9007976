using System;

namespace AdUnion.Web
{
    /// <summary>One PromotionUser row: merchant RegId signed up under promoter PID.</summary>
    public class PromotionUserInfo
    {
        public int P_Id { get; set; }
        public int PID { get; set; }
        public int RegId { get; set; }
        public decimal Prices { get; set; }
        public DateTime P_Time { get; set; } = DateTime.Now;
        public int P_Status { get; set; }
    }
}

/*
 * Holds one ADUser row as plain settable properties with no logic of its own. Every string starts
 * as "" and both times start at the moment of construction, so a fresh instance carries no nulls.
 */
using System;

namespace AdUnion.Web
{
    /// <summary>One ADUser row: an agent (merchant) or, with U_Group 2, a promoter.</summary>
    public class UserInfo
    {
        public int ID { get; set; }
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string Email { get; set; } = "";
        public string QQ { get; set; } = "";
        public string Tel { get; set; } = "";
        public string PayeeName { get; set; } = "";
        public string Account { get; set; } = "";
        public string PayeeBank { get; set; } = "";
        public string Bank_Address { get; set; } = "";
        public string WebUrl { get; set; } = "";
        public string LastLoginIp { get; set; } = "";
        public DateTime LastLoginTime { get; set; } = DateTime.Now;
        public DateTime RegTime { get; set; } = DateTime.Now;
        /// <summary>
        /// Decimal, so sums of amounts carry no binary rounding error.
        /// </summary>
        public decimal Money { get; set; }
        public int Status { get; set; }
        public int CPADrate { get; set; }
        public int CPSDrate { get; set; }
        /// <summary>
        /// Values match UserType: 0 for a plain merchant, 2 for a promoter.
        /// </summary>
        public int U_Group { get; set; }
        public int Agent_Id { get; set; }
        public int Member_Type { get; set; }
        public int Integral { get; set; }
    }
}

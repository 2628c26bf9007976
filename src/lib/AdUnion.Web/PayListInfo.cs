/*
 * Plain holder for one payout row. AddTime and PayTime both default to the construction time, so a
 * request read without a PayTime still shows a date.
 */
using System;

namespace AdUnion.Web
{
    /// <summary>One PayList row: a payout request.</summary>
    public class PayListInfo
    {
        public int ID { get; set; }
        public int Uid { get; set; }
        public decimal Money { get; set; }
        public decimal Tax { get; set; }
        public decimal Charges { get; set; }
        /// <summary>
        /// Holds PayStatus values as plain ints.
        /// </summary>
        public int Status { get; set; }
        public DateTime AddTime { get; set; } = DateTime.Now;
        public DateTime PayTime { get; set; } = DateTime.Now;
    }
}

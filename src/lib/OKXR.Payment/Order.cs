namespace OKXR.Payment
{
    /// <summary>The filter of the back office's order search (User_Pay_Order columns); 0 or "" = any.</summary>
    public class Order
    {
        public PayMentFactory.OrderStatusEnum Status { get; set; }
        public int PayType { get; set; }
        public int UserId { get; set; }
        public int MD_ID { get; set; }
        public string UserName { get; set; } = "";
        public ulong OkxrOrderId { get; set; }
        public string OutOrderId { get; set; } = "";
    }
}

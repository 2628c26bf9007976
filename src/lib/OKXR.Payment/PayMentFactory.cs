namespace OKXR.Payment
{
    public partial class PayMentFactory
    {
        /// <summary>The pay channels (User_Pay_Order.PayType, Pay_Price.Pay_NNN); 300, SMS, is not one of them.</summary>
        public enum PayType
        {
            网银 = 100,
            支付宝 = 101,
            财付通 = 102,
            神州行 = 103,
            联通卡 = 104,
            电信卡 = 105,
            骏网一卡通 = 106,
            盛大卡 = 107,
            征途卡 = 108,
            Q币卡 = 109,
            久游卡 = 110,
            网易卡 = 111,
            完美卡 = 112,
            搜狐卡 = 113,
            纵游卡 = 114
        }

        /// <summary>An order's state (User_Pay_Order.Status) as a player sees it.</summary>
        public enum OrderStatusErr
        {
            未支付 = 0,
            支付失败 = 1,
            支付成功 = 2,
            已扣量 = 3
        }

        /// <summary>An order's state (User_Pay_Order.Status) in the order lists: 2 paid, 3 deducted (扣量).</summary>
        public enum OrderStatusEnum
        {
            未支付 = 0,
            支付失败 = 1,
            支付成功 = 2,
            已扣量 = 3
        }
    }
}

namespace AdUnion.Web.CPA
{
    /// <summary>A credited registration's state, named like the fill-money states (0 正常, 1 渠道锁定, 2 扣量).</summary>
    public enum RegUserStatusEnum
    {
        正常 = 0,
        渠道锁定 = 1,
        扣量 = 2
    }
}

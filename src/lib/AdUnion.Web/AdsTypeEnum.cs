namespace AdUnion.Web
{
    /// <summary>How an ad pays: per sign-up, per sale, per sale of a sub-merchant.</summary>
    public enum AdsTypeEnum
    {
        CPA = 0,
        CPS = 1,
        SCPS = 2
    }
}

namespace AdUnion.Web.CPA
{
    /// <summary>The filter of the sign-up list (table RegUser): the merchant credited (0 = any) and the ad type.</summary>
    public class RegUserInfo
    {
        public int Uid { get; set; }
        public AdsTypeEnum AdsType { get; set; }
    }
}

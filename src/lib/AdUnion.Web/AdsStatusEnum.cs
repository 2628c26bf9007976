/*
 * Ad states in Ads.AdsStatus: 0 review, 1 withdrawn, 2 listed.
 */
namespace AdUnion.Web
{
    public enum AdsStatusEnum
    {
        审核 = 0,
        下架 = 1,
        上架 = 2
    }
}

/*
 * Names the three codes, 0 to 2, stored in WebSite.Status.
 */
namespace AdUnion.Web
{
    /// <summary>WebSite.Status.</summary>
    public enum WebSiteStatus
    {
        待审核 = 0,
        已通过 = 1,
        已锁定 = 2
    }
}

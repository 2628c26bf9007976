namespace AdUnion.Web
{
    /// <summary>The kinds of web site an ad targets and a merchant's site is.</summary>
    public enum SiteType
    {
        综合门户 = 0,
        游戏 = 1,
        娱乐 = 2,
        下载 = 3,
        音乐 = 4,
        影视 = 5,
        小说 = 6,
        论坛 = 7,
        博客 = 8,
        个人网站 = 9,
        企业网站 = 10,
        其他 = 11
    }
}

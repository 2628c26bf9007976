namespace AdUnion.Web
{
    /// <summary>The kinds of News row (News.NewsType); the names are what the pages show.</summary>
    public enum newsType
    {
        商户公告 = 2,
        新闻动态 = 3,
        网站公告 = 4,
        结算公告 = 5,
        帮助中心 = 6
    }
}

namespace AdUnion.Web
{
    /// <summary>The admin levels: 0 general, 1 finance, 2 frames only, 9 the top level.</summary>
    public enum AdminLevel
    {
        管理员 = 0,
        财务 = 1,
        客服 = 2,
        超级管理员 = 9
    }
}

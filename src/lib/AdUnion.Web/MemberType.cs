namespace AdUnion.Web
{
    /// <summary>ADUser.Member_Type = Pay_Price.Pri_Type: the agents' rate row, plain members (0..99), agents (100 up).</summary>
    public enum MemberType
    {
        Daili = -1,
        PuTong = 0,
        vDaiLi = 100
    }
}

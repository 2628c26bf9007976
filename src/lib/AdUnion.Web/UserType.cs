namespace AdUnion.Web
{
    /// <summary>ADUser.U_Group: a plain merchant or an agent (promoter).</summary>
    public enum UserType
    {
        General = 0,
        Dali = 2
    }
}

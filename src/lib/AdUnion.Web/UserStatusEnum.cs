namespace AdUnion.Web
{
    /// <summary>ADUser.Status: 0 waiting for approval, 1 enabled, 2 locked. The pages name each value two ways.</summary>
    public enum UserStatusEnum
    {
        ToExamine = 0,
        InActive = 0,
        Enable = 1,
        Active = 1,
        Disable = 2,
        Del = 2
    }
}

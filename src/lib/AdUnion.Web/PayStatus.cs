namespace AdUnion.Web
{
    /// <summary>PayList.Status. The English names are aliases; the order keeps Enum.GetName on the Chinese names under Mono.</summary>
    public enum PayStatus
    {
        PayToExamine = 0,
        等待审核 = 0,
        审核通过 = 1,
        审核未通过 = 2,
        PayfulSuccess = 2,
        结算成功 = 3,
        PaySuccess = 3
    }
}

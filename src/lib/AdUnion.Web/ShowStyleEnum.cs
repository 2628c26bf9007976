/*
 * Three display styles (picture, text, pop-up), stored as 0, 1 and 2.
 */
namespace AdUnion.Web
{
    public enum ShowStyleEnum
    {
        图片 = 0,
        文字 = 1,
        弹窗 = 2
    }
}

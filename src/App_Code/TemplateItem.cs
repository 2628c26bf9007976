/*
 * Declares a template enumeration with one member, 默认模板, valued 1.
 */
namespace WebPay.App_Code
{
    public enum TemplateItem
    {
        默认模板 = 1,
    }
}

using System.Web;

namespace OKXR.Common
{
    /// <summary>Cookies whose values are URL-encoded, so any text survives the round trip.</summary>
    public class SafeCookie
    {
        public static void SetCookie(string strName, string strValue)
        {
            Utils.WriteCookie(strName, HttpUtility.UrlEncode(strValue));
        }

        public static string GetCookie(string strName)
        {
            return HttpUtility.UrlDecode(Utils.GetCookie(strName));
        }
    }
}

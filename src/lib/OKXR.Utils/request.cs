using OKXR.Common;

namespace OKXR.Utils
{
    /// <summary>Query-string or form values of the current request (the same reading as OKXRRequest).</summary>
    public class request
    {
        public static string GetString(string strName)
        {
            return OKXRRequest.GetString(strName);
        }

        public static int GetInt(string strName, int defValue)
        {
            return OKXRRequest.GetInt(strName, defValue);
        }
    }
}

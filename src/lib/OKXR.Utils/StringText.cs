namespace OKXR.Utils
{
    public class StringText
    {
        /// <summary>The first length characters of str; "..." is added to a cut text when addDots is true.</summary>
        public static string Left(string str, int length, bool addDots)
        {
            if (str == null || str.Length <= length) return str ?? "";
            return str.Substring(0, length) + (addDots ? "..." : "");
        }
    }
}

using System.IO;
using System.Text;

namespace OKXR.Utils
{
    public class DirFile
    {
        /// <summary>Writes text (GB2312, as the site's files are) to a path under the site root, making its folder.</summary>
        public static void CreateFile(string path, string text)
        {
            string full = FileHelp.MapPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text, Encoding.GetEncoding("GB2312"));
        }
    }
}

using System;
using System.IO;
using System.Text;
using System.Web;

namespace OKXR.Utils
{
    public class FileHelp
    {
        /// <summary>A path relative to the site root (either slash) as a full path on this machine.</summary>
        public static string MapPath(string path)
        {
            path = path.Replace('\\', '/');
            if (Path.IsPathRooted(path) && File.Exists(path)) return path;
            return Path.Combine(HttpRuntime.AppDomainAppPath, path.TrimStart('~', '/'));
        }

        /// <summary>The file's text, or "" when it does not exist.</summary>
        public static string ReadFile(string path)
        {
            string full = MapPath(path);
            return File.Exists(full) ? File.ReadAllText(full, Encoding.UTF8) : "";
        }
    }
}

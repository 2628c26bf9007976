/*
 * GetConfig reads four appSettings keys into a new object on each call, and SetConfig hands a
 * single key and value to AdUnion.Web.config's modifyElement, returning its text unchanged.
 */
using System.Web.Configuration;

namespace OKXR.Payment
{
    /// <summary>The site settings the pages read, kept in web.config's appSettings (SetConfig rewrites them there).</summary>
    public class Configuration
    {
        public string openRegister { get; set; }
        public string register { get; set; }
        public string SiteDomain { get; set; }
        public string IISName { get; set; }

        public static Configuration GetConfig()
        {
            Configuration c = new Configuration();
            // A key missing from appSettings leaves its property null, and no value is converted,
            // so openRegister and register stay text.
            c.openRegister = WebConfigurationManager.AppSettings["openRegister"];
            c.register = WebConfigurationManager.AppSettings["register"];
            c.SiteDomain = WebConfigurationManager.AppSettings["SiteDomain"];
            c.IISName = WebConfigurationManager.AppSettings["IISName"];
            return c;
        }

        public static string SetConfig(string key, string value)
        {
            // A new config object is made for every write, and its returned string is passed
            // straight back to the caller.
            return new AdUnion.Web.config().modifyElement(key, value);
        }
    }
}

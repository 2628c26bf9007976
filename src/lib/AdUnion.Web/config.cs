using System;
using System.Web;
using System.Xml;

namespace AdUnion.Web
{
    /// <summary>Edits the site's web.config.</summary>
    public class config
    {
        /// <summary>Sets an appSettings value (adding the key if it is missing); "修改成功！" or the error text.
        /// An unchanged value is not written (writing web.config restarts the site and ends every session).</summary>
        public string modifyElement(string key, string value)
        {
            try
            {
                string path = HttpRuntime.AppDomainAppPath + "web.config";
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement add = (XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
                if (add == null)
                {
                    add = doc.CreateElement("add");
                    add.SetAttribute("key", key);
                    doc.SelectSingleNode("/configuration/appSettings").AppendChild(add);
                }
                if (add.GetAttribute("value") == value) return "修改成功！";
                add.SetAttribute("value", value);
                doc.Save(path);
                return "修改成功！";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}

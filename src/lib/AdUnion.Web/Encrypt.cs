using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using OKXR.Common;

namespace AdUnion.Web
{
    /// <summary>The site licence, kept in web.config appSettings "PayKey" (written by /Manage/Paykey.aspx).
    /// A licence code is issued by the vendor: the text "host,expiry" and the vendor's RSA signature of it,
    /// each in Base64, joined by '.'. Only the vendor's public key is here, so no code can be made on this site.</summary>
    public class Encrypt
    {
        const string PublicKey = "<RSAKeyValue><Modulus>tIJSwp1JT4PdMQ9vVWucQBGgNJG4Qjn0wq529NLH6tx0gVD/j2uxwYE80M1NcHZqZQzcJkwmdpWael7UVRliLEBK1yVH0LxyVgFOkQ9vphrBzwXMSyADCluOxBQaB5Y4RazMEgldzbY7mPvcgjLV6w4pjC6YHTj1tqSx1iyin5M=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>True while PayKey holds a code for this host whose expiry date has not passed.</summary>
        public static bool PayTimeout()
        {
            try
            {
                string[] s = Getdekeystring(ConfigurationManager.AppSettings["PayKey"]).Split(',');
                return OKXRRequest.GetHost().IndexOf(s[0]) > -1 && DateTime.Now <= DateTime.Parse(s[1]);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>The "host,expiry" text of a licence code; throws when the code is malformed or not the vendor's.</summary>
        public static string Getdekeystring(string key)
        {
            string[] parts = key.Split('.');
            byte[] text = Convert.FromBase64String(parts[0]);
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(PublicKey);
                if (!rsa.VerifyData(text, "SHA1", Convert.FromBase64String(parts[1])))
                    throw new CryptographicException("授权码不正确");
            }
            return Encoding.UTF8.GetString(text);
        }
    }
}

/*
 * Stores and fetches objects in the process-wide ASP.NET cache, each expiring one minute after it
 * was last inserted.
 */
using System;
using System.Web;
using System.Web.Caching;

namespace OKXR.Common
{
    /// <summary>Keeps objects in the ASP.NET cache for a while.</summary>
    public class DefaultCacheStrategy
    {
        static readonly TimeSpan Timeout = TimeSpan.FromMinutes(1);

        public void AddObject(string objId, object o)
        {
            // A null key or object is ignored.
            if (objId == null || o == null) return;
            HttpRuntime.Cache.Insert(objId, o, null, DateTime.Now.Add(Timeout), Cache.NoSlidingExpiration);
        }

        public object RetrieveObject(string objId)
        {
            // Null when the key was never stored or has expired.
            return HttpRuntime.Cache.Get(objId);
        }
    }
}

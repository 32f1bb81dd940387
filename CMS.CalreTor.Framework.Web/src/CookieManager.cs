/*
 * Wraps the cookies of HttpContext.Current. Every public method first calls IsCookieEnabled, which
 * is true only when a current request with a cookie collection exists. Outside a request, writes
 * do nothing and reads return string.Empty. All writes end in WriteCookie(HttpCookie), which adds
 * the cookie to Response.Cookies. Multi-valued writes start from the cookie already in
 * Request.Cookies, so subkeys that are not being written are kept. Reads come only from
 * Request.Cookies.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using CalreTor.Utilities;

namespace CMS.CalreTor.Framework.Web
{
    public static class CookieManager
    {
        /// <summary>
        /// Sets an explicit expiry; the two-argument overload leaves Expires unset, which ASP.NET
        /// sends as a session cookie.
        /// </summary>
        public static void WriteCookie(string cookieName, string cookieValue, DateTime expire)
        {
            if (CookieManager.IsCookieEnabled())
            {
                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Value = cookieValue;
                cookie.Expires = expire;
                WriteCookie(cookie);
            }
        }

        public static void WriteCookie(string cookieName, string cookieValue)
        {
            if (CookieManager.IsCookieEnabled())
            {
                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Value = cookieValue;
                WriteCookie(cookie);
            }
        }

        public static void WriteCookie(string parentCookineName, string cookieName, string cookieValue)
        {
            if (CookieManager.IsCookieEnabled() && cookieName.IsNotNullAndNotEmpty())
            {
                NameValueCollection keyValues = new NameValueCollection();
                keyValues.Add(cookieName, cookieValue);
                WriteCookie(parentCookineName, keyValues);
            }
        }

        /// <summary>
        /// Example: the request carries AuthInfo with LoginProivder=x, and keyValues holds
        /// AuthProivder=y. The response then gets AuthInfo with both subkeys. Browsers don't send
        /// expiry back, so a cookie rebuilt from the request copy has no Expires.
        /// </summary>
        public static void WriteCookie(string parentCookineName, NameValueCollection keyValues)
        {
            //If Cookie is disabled return
            if (CookieManager.IsCookieEnabled())
            {
                try
                {
                    // grab cookie if not null then use it other wise create new one
                    HttpCookie cookie = GetCookie(parentCookineName);
                    if (cookie == null)
                        cookie = new HttpCookie(parentCookineName);

                    // if nameValueCollection contains key=>value then it is preferred to create multi valued cookie                
                    if (keyValues != null && keyValues.Count > 0)
                    {
                        for (int keyId = 0; keyId < keyValues.Count; keyId++)
                        {
                            //set the value in cookie as key and value pair
                            cookie.Values[keyValues.GetKey(keyId)] = keyValues.Get(keyId);
                        }
                    }

                    // write cookie
                    WriteCookie(cookie);
                }
                catch (Exception ex)
                {
                    // The original exception stays available as InnerException.
                    throw new Exception("Error at WriteCookie : " + ex.Message, ex);
                }
            }
        }

        public static void WriteCookie(HttpCookie cookie)
        {
            if (CookieManager.IsCookieEnabled() && cookie != null && cookie.Name.IsNotNullAndNotEmpty())
            {
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
        }

        //Cookies is Multi valued cookie so read it accordingly
        public static string GetCookieValue(string parentCookieName, string childCookieName)
        {
            if (CookieManager.IsCookieEnabled())
            {
                HttpCookie cookie = GetCookie(parentCookieName);
                // A plain cookie without subkeys gives string.Empty. A missing subkey returns null
                // from the Values indexer, not string.Empty.
                if ((cookie != null) && cookie.HasKeys && childCookieName.IsNotNullAndNotEmpty())
                {
                    return cookie.Values[childCookieName];
                }
            }

            return string.Empty;
        }

        //COokgies is not Multivalued, Simple and normal cookie store
        public static string GetCookieValue(string cookieName)
        {
            if (CookieManager.IsCookieEnabled())
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
                if (cookie != null)
                {
                    // Reading a multi-valued cookie such as AuthInfo through this overload throws
                    // instead of returning its encoded value.
                    if (!cookie.HasKeys)
                    {
                        return cookie.Value;
                    }
                    else
                    {
                        throw new Exception("Cookie is MultiValued Cookie");
                    }
                }
            }

            return string.Empty;
        }

        public static bool IsCookieEnabled()
        {
            if ((HttpContext.Current != null) && (HttpContext.Current.Request.Cookies != null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when there is no request or the name fails the check, and callers treat
        /// that the same as an absent cookie.
        /// </summary>
        private static HttpCookie GetCookie(string cookieName)
        {
            HttpCookie cookie = null;
            if (CookieManager.IsCookieEnabled() && cookieName.IsNotNullAndNotEmpty())
            {
                cookie = HttpContext.Current.Request.Cookies[cookieName];
            }
            return cookie;
        }
    }
}

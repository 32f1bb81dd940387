/*
 * Keeps two sign-in records as multi-valued cookies through CookieManager: four provider name and
 * uid subkeys under "AuthInfo", and the user name under "UserInfo". Each read method pulls its
 * subkeys back from the request. Reads give string.Empty when there is no current request or no
 * parent cookie.
 */
using System.Collections.Specialized;

namespace CMS.CalreTor.Framework.Web
{
    public static class CookieHelper
    {
        /// <summary>
        /// These strings are the names actually stored in browsers, so changing one stops reads
        /// from finding cookies written under the old name.
        /// </summary>
        public const string COOKIE_USER = "UserInfo";
        public const string COOKIE_USER_NAME = "UserName";

        public const string COOKIE_AUTH = "AuthInfo";
        public const string COOKIE_AUTH_PROVIDER_NAME = "AuthProivder";
        public const string COOKIE_AUTH_PROVIDER_UID = "AuthProivderUid";

        public const string COOKIE_AUTH_LOGIN_PROVIDER_NAME = "LoginProivder";
        public const string COOKIE_AUTH_LOGIN_PROVIDER_UID = "LoginProivderUiD";

        public const string COOKIE_GIGYA_INFO = "gigyaInfo";

        /// <summary>
        /// Sends all four subkeys in one call, merged into any AuthInfo cookie the request already
        /// carries.
        /// </summary>
        public static void WriteAuthCookies(string authProivder, string authProivderUid, string loginProivder, string loginProviderUid)
        {
            NameValueCollection keyValues = new NameValueCollection();

            keyValues.Add(COOKIE_AUTH_PROVIDER_UID, authProivderUid);
            keyValues.Add(COOKIE_AUTH_PROVIDER_NAME, authProivder);

            keyValues.Add(COOKIE_AUTH_LOGIN_PROVIDER_NAME, loginProivder);
            keyValues.Add(COOKIE_AUTH_LOGIN_PROVIDER_UID, loginProviderUid);

            CookieManager.WriteCookie(COOKIE_AUTH, keyValues);
        }

        public static void ReadAuthCookies(out string authProivder, out string authProivderUid, out string loginProvider, out string loginProviderUid)
        {            
            authProivderUid = CookieManager.GetCookieValue(COOKIE_AUTH, COOKIE_AUTH_PROVIDER_UID);
            authProivder = CookieManager.GetCookieValue(COOKIE_AUTH, COOKIE_AUTH_PROVIDER_NAME);

            loginProvider = CookieManager.GetCookieValue(COOKIE_AUTH, COOKIE_AUTH_LOGIN_PROVIDER_NAME);
            loginProviderUid = CookieManager.GetCookieValue(COOKIE_AUTH, COOKIE_AUTH_LOGIN_PROVIDER_UID);
        }

        /// <summary>
        /// The result is the same context check that gates the write, so true means a request was
        /// present, not that the browser accepts cookies.
        /// </summary>
        public static bool WriteUserInfoCookies(string userName)
        {
            CookieManager.WriteCookie(COOKIE_USER, COOKIE_USER_NAME, userName);
            return CookieManager.IsCookieEnabled();
        }

        public static void ReadUserInfoCookies(out string userName)
        {
            userName = CookieManager.GetCookieValue(COOKIE_USER, COOKIE_USER_NAME);
        }
    }
}

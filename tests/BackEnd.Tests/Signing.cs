/*
 * Builds the fields of a sign-in callback query for tests, with an HMAC-SHA1 signature over the
 * timestamp and UID, so callers can send a correctly keyed signature or one made with another
 * secret.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace BackEnd.Tests
{
    // Signs a callback query as the sign-in service would, by default with the secret that this
    // process's config gives GigyaHelper.
    static class Signing
    {
        public static NameValueCollection SignedQuery(string uid, string secret = null)
        {
            // A null secret falls back to the app setting; if that is missing too,
            // Encoding.UTF8.GetBytes is handed null and throws ArgumentNullException.
            secret = secret ?? ConfigurationManager.AppSettings["CalreTor.Business.Gigya.SecretKey"];
            // The timestamp is fixed, so the same uid and secret always give the same signature.
            string timestamp = "1700000000";
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secret)))
            {
                // The signed text is the timestamp, an underscore and the UID: for UID abc it is
                // "1700000000_abc". The 20-byte hash is sent Base64-encoded.
                string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(timestamp + "_" + uid)));
                return new NameValueCollection
                {
                    { "UID", uid }, { "UIDSignature", signature }, { "signatureTimestamp", timestamp },
                    { "loginProvider", "facebook" }, { "firstName", "Ada" }, { "lastName", "Lovelace" },
                    { "email", uid + "@example.com" }, { "gender", "F" }, { "birthYear", "1985" }
                };
            }
        }
    }
}

// Stand-in for the social login service's SDK, which no registry serves: only the signature
// check that GigyaHelper calls. The check is real: the signature must be the Base64 HMAC-SHA1
// of "timestamp_UID" keyed with the secret's UTF-8 bytes.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Gigya.Socialize.SDK
{
    public static class SigUtils
    {
        public static bool validateUserSignature(string UID, string timestamp, string secret, string signature)
        {
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secret)))
            {
                string expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(timestamp + "_" + UID)));
                return expected == signature;
            }
        }
    }
}

/*
 * Carries one social-login user's query-string values as unparsed strings: the UID with its
 * signature and timestamp, the login provider, and the profile fields.
 */
namespace CalreTor.Business.Gigya
{
    // GigyaHelper fills each property from the query-string key of the same name.
    public class GigyaUser
    {
        public string UID { get; set; }
        public string UIDSignature { get; set; }
        public string signatureTimestamp { get; set; }
        public string loginProvider { get; set; }
        public string loginProviderUID { get; set; }
        public string nickname { get; set; }
        public string email { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        /// <summary>
        /// When the user is upserted, an unrecognised gender such as "x" is stored as "n", and a
        /// null birthYear is stored as a 1901-01-01 date of birth.
        /// </summary>
        public string gender { get; set; }
        public string birthDay { get; set; }
        public string birthMonth { get; set; }
        public string birthYear { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
        public string zip { get; set; }
        public string photoURL { get; set; }
        public string thumbnailURL { get; set; }
        public string profileURL { get; set; }
    }
}

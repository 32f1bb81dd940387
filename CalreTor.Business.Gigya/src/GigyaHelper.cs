/*
 * Builds a GigyaUser from query-string values and keeps it only when its UID signature validates
 * against the secret key in app settings. The other methods pass storage and lookup calls on to
 * DBMapper, some after guard checks of their own.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using Gigya.Socialize.SDK;
using CalreTor.Utilities;

namespace CalreTor.Business.Gigya
{
    public class GigyaHelper
    {
        /// <summary>
        /// Returns null when the collection is null or empty, when the signature check fails, or
        /// when any exception occurs while filling or validating the user.
        /// </summary>
        public static GigyaUser GetGigyaUserFromQS(NameValueCollection queryString)
        {
            GigyaUser gUser = null;
            try
            {
                if (queryString != null && queryString.Count > 0)
                {
                    var objGUserProps = typeof(GigyaUser).GetProperties();
                    gUser = new GigyaUser();
                    foreach (PropertyInfo propInfo in objGUserProps)
                    {
                        // Each public property of GigyaUser is filled from the query-string key
                        // with the same name, and a missing key sets the property to null.
                        propInfo.SetValue(gUser, queryString[propInfo.Name], null);
                    }
                    //validate signature to mark user verified
                    bool isVerifiedUser = ValidateUserSignature(gUser.UID, gUser.signatureTimestamp,
                        ConfigurationManager.AppSettings["CalreTor.Business.Gigya.SecretKey"], gUser.UIDSignature);
                    if (!isVerifiedUser) gUser = null;
                }
            }
            catch (Exception ex)
            {
                gUser = null;
            }
            return gUser;
        }
        /// <summary>
        /// Passes the UID, timestamp, secret and signature to the Gigya SDK's SigUtils check and
        /// returns its result.
        /// </summary>
        public static bool ValidateUserSignature(string UID, string signatureTimestamp, string secret, string UIDSignature)
        {
            return SigUtils.validateUserSignature(UID, signatureTimestamp, secret, UIDSignature);
        }
        /// <summary>
        /// Applies the same guard as DBMapper, so a null user or an empty UID returns 0 here.
        /// </summary>
        public static int InsertOrUpdateGigyaUser(GigyaUser gUser)
        {
            int result = 0;
            if (gUser != null && gUser.UID.IsNotNullAndNotEmpty())
            {
                result = DBMapper.InsertOrUpdateGigyaUser(gUser);
            }
            return result;               
        }

        public static string IsGigyaUserRegistered(string gigyaUID)
        {
            return DBMapper.IsGigyaUserRegistered(gigyaUID);
        }

        public static bool RegisterGigyaUser(string gigyaUid, string email)
        {
            bool result = false;
            // Both values must be non-empty, and the email must pass StringUtils.IsValidEMailID,
            // before the mapping is written. Otherwise false is returned without any database
            // call.
            if (gigyaUid.IsNotNullAndNotEmpty() && email.IsNotNullAndNotEmpty() && StringUtils.IsValidEMailID(email)) 
                result = DBMapper.RegisterGigyaUser(gigyaUid, email);

            return result;
             
        }

    }
}

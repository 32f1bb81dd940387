/*
 * Stores and looks up Gigya user data by running stored procedures through DBManager, passing each
 * parameter in a Hashtable keyed by its procedure parameter name. One upsert writes a full
 * GigyaUser profile. Another links a Gigya UID to a CMS email, and a lookup reads that email back
 * for a UID. The methods share no state: each builds its own parameter table and makes its own
 * call.
 */
using System;
using System.Collections;
using System.Data;
using CalreTor.DAL;
using CalreTor.Utilities;
using System.Diagnostics;

namespace CalreTor.Business.Gigya
{
    public class DBMapper
    {
        /// <summary>
        /// Returns 1 once the upsert procedure has run. Returns 0 without touching the database
        /// when the user is null or its UID is null or empty. There is no catch here, so a failing
        /// procedure call passes its exception on to the caller.
        /// </summary>
        internal static int InsertOrUpdateGigyaUser(GigyaUser gUser)
        {
            int result = 0;
            if (gUser != null && gUser.UID.IsNotNullAndNotEmpty())
            {
                Trace.WriteLine("CalreTor.Business.Gigya.DBMapper.InsertOrUpdateGigyaUser");
                string sp = "PBDsk_Upsert_GigyaUser";
                // Missing birth parts fall back to day 1, month 1 and year 1901, so a profile with
                // no birthday is stored as 1901-01-01. A birth year of "1985" given alone becomes
                // 1985-01-01.
                var birthDay = 1;
                var birthMonth = 1;
                var birthYear = 1901;
                // int.Parse throws FormatException on non-numeric text. The DateTime constructor
                // throws ArgumentOutOfRangeException for an impossible date such as day 31 of
                // month 2. Either way, bad birth fields stop the upsert before any database call.
                if (gUser.birthDay.IsNotNullAndNotEmpty())
                    birthDay = int.Parse(gUser.birthDay);
                if (gUser.birthMonth.IsNotNullAndNotEmpty())
                    birthMonth = int.Parse(gUser.birthMonth);
                if (gUser.birthYear.IsNotNullAndNotEmpty())
                    birthYear = int.Parse(gUser.birthYear);
                var dateOfBirth = new DateTime(birthYear, birthMonth, birthDay);
                var gender = "n";
                // Gender is stored as lowercase "m" or "f". Anything else becomes "n", e.g. " Male
                // " trims and lowers to "male" and so maps to "n".
                if (gUser.gender.IsNotNullAndNotEmpty())
                {
                    gender = gUser.gender.Trim().ToLower();
                    if (gender != "m" && gender != "f")
                        gender = "n";
                }

                // Every row written by this upsert is sent with pIsActive set to true.
                Hashtable htParams = new Hashtable() 
                    {
                        {"pGigyaUID", gUser.UID},
                        {"pLoginProvider", gUser.loginProvider},
                        {"pLoginProviderUID", gUser.loginProviderUID},
                        {"pNickName", gUser.nickname},
                        {"pEmail", gUser.email},
                        {"pFName", gUser.firstName},
                        {"pLName", gUser.lastName},
                        {"pGender", gender},
                        {"pDateOfBirth", dateOfBirth},
                        {"pCity", gUser.city},
                        {"pState", gUser.state},
                        {"pCountry", gUser.country},
                        {"pZIP", gUser.zip},
                        {"pPhotoUrl", gUser.photoURL},
                        {"pThumbnailUrl", gUser.thumbnailURL},
                        {"pProfileUrl", gUser.profileURL},
                        {"pIsActive",true}
                    };
                DBManager.ExecuteNonQuery(sp, htParams);
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Returns the CMS email mapped to the UID, not a flag. It returns an empty string when the
        /// UID is null or empty or when no row comes back. Only the first row is read.
        /// </summary>
        internal static string IsGigyaUserRegistered(string gigyaUID)
        {        
            Trace.WriteLine("CalreTor.Business.Gigya.DBMapper.IsGigyaUserRegistered() Method call start for GigyaUID " + gigyaUID);
            
            string sp = "PBDsk_GetUserNameFromGigyaMapper";
            string userName = string.Empty;          
            
            IDataReader reader = null;

            try
            {
                if (gigyaUID.IsNotNullAndNotEmpty())
                {
                    Hashtable htParams = new Hashtable()
                        {
                              {"pGigyaUID",gigyaUID},
                        };

                    reader = DBManager.ExecuteDataReader(sp, htParams);
                    if (reader != null && reader.Read())
                    {
                        userName = (string)DBHelper.GetValueFromDataReader<string>(reader, "CMSEmail");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while querying or reading is rethrown with the procedure name in the
                // message. The finally block closes the reader whether or not an exception
                // occurred.
                throw new Exception("Error while reading reader for " + sp, ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();

                }
            }
            
            return userName;
        }

        /// <summary>
        /// Checks nothing itself; GigyaHelper.RegisterGigyaUser validates the UID and email first.
        /// It returns true on success and otherwise throws a wrapped exception, so it never returns
        /// false.
        /// </summary>
        internal static bool RegisterGigyaUser(string gigyaUid, string email)
        {
            bool result = false;
            string sp = "PBDsk_Upsert_GigyaMapper";
            Hashtable htParams = new Hashtable()
                {
                    {"pGigyaUID", gigyaUid},
                    {"pCMSEmail", email},
                    {"pIsActive", true}
                };
            try
            {
                DBManager.ExecuteNonQuery(sp, htParams);
                result = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error while Registering Gigya User at RegisterGigyaUser(). SP: " + sp, ex);
            }
            return result;
        }
    }
}

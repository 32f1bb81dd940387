/*
 * Signs in a user from Gigya sign-in query-string parameters. GigyaHelper builds the user, stores
 * it, and looks up a username by UID. If that username is a valid email, a forms-authentication
 * cookie is issued and the request is redirected as a Success. Otherwise the result is NewUser, or
 * Failure when parameters are empty or storage does not succeed.
 */
using System;
using System.Collections.Specialized;
using CalreTor.Utilities;
using CalreTor.Business.Gigya;
using System.Web.Security;

namespace CMS.CalreTor.Business.UserManager
{
    public enum LogonStatus
    {
        Failure = 0,
        Success = 1,
        NewUser = 2
    }
    public class LogonHelper
    {
        public static LogonStatus LogonGigyaUser(NameValueCollection qsParameters)
        {
            LogonStatus returnValue = LogonStatus.Failure;
            if (qsParameters != null && qsParameters.Count > 0)
            {
                try
                {
                    GigyaUser mGigyaUser = GigyaHelper.GetGigyaUserFromQS(qsParameters);
                    if (mGigyaUser != null) 
                    {
                        int iResult = GigyaHelper.InsertOrUpdateGigyaUser(mGigyaUser);
                        
                        // Only results 1 or 2 from the insert-or-update count as stored; any other
                        // value leaves the status at Failure.
                        if (iResult == 1 || iResult == 2)
                        {
                            string strUserName = GigyaHelper.IsGigyaUserRegistered(mGigyaUser.UID);
                            // A username that is empty, or not a valid email after trimming, is
                            // treated as not yet registered, so NewUser is returned.
                            if (StringExtensions.IsNotNullAndNotEmpty(strUserName) && StringUtils.IsValidEMailID(strUserName.Trim())){
                                returnValue = LogonStatus.Success;
                                // The false argument makes the authentication cookie
                                // non-persistent.
                                FormsAuthentication.RedirectFromLoginPage(strUserName,false);
                            }else
                                returnValue = LogonStatus.NewUser;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return returnValue;
        }
    }
}

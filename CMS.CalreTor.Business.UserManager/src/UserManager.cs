/*
 * Registers a new member whose username and email are both the given email address, then links
 * that member to a Gigya UID. The returned status shows which of the two steps failed.
 */
using System.Web.Security;
using CalreTor.Utilities;
using System.Web;
using CalreTor.Business.Gigya;

namespace CMS.CalreTor.Business.UserManager
{
    public enum UserCreationStatus
    {
        success = 1,
        failure = 2,
        UmbracoMembershipFailure = 3,
        GigyaRegistrationFailure = 4
    }

    public class UserManager
    {
        public static UserCreationStatus CreateUser(string gigyaUid, string email)
        {
            UserCreationStatus returnStatus = UserCreationStatus.failure;
            MembershipCreateStatus status = MembershipCreateStatus.UserRejected;
            bool isRegistered = false;
            // The password is generated as 16 characters with at least one non-alphanumeric; no
            // question or answer is set and the account is approved at once.
            Membership.CreateUser(email, Membership.GeneratePassword(16, 1), email, null, null, true, out status);
            if (status == MembershipCreateStatus.Success)
            {
                // Gigya registration runs only after the membership account exists; if it fails,
                // the account already created remains.
                isRegistered = GigyaHelper.RegisterGigyaUser(gigyaUid, email);
                if (!isRegistered) {
                    returnStatus = UserCreationStatus.GigyaRegistrationFailure;
                }else{
                    returnStatus = UserCreationStatus.success;
                }
            }
            else
            {
                returnStatus = UserCreationStatus.UmbracoMembershipFailure;
            }
            return returnStatus;
        }
        
    }
}

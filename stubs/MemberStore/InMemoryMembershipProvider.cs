// Stand-in for the CMS's member store, which can't be had here: a plain membership provider
// that keeps members in memory for the life of the site. Only CreateUser, which sign-up calls,
// does any work; the other members the base class demands are not supported.
using System;
using System.Collections.Generic;
using System.Web.Security;

namespace MemberStore
{
    public class InMemoryMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// Members are held only in this instance's memory and are lost when the site's process
        /// ends, unlike a store that persists them.
        /// </summary>
        private readonly Dictionary<string, MembershipUser> members = new Dictionary<string, MembershipUser>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Only a repeated user name is refused. A repeated e-mail passes although
        /// RequiresUniqueEmail is true, where ASP.NET's SqlMembershipProvider returns
        /// DuplicateEmail. The password is neither stored nor checked against
        /// MinRequiredPasswordLength.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion,
            string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            lock (members)
            {
                if (members.ContainsKey(username))
                {
                    status = MembershipCreateStatus.DuplicateUserName;
                    return null;
                }
                DateTime now = DateTime.Now;
                var user = new MembershipUser(Name, username, providerUserKey ?? Guid.NewGuid(), email, passwordQuestion, null,
                    isApproved, false, now, now, now, now, DateTime.MinValue);
                members.Add(username, user);
                status = MembershipCreateStatus.Success;
                return user;
            }
        }

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordRetrieval => false;
        public override bool EnablePasswordReset => false;
        public override bool RequiresQuestionAndAnswer => false;
        public override int MaxInvalidPasswordAttempts => 5;
        public override int PasswordAttemptWindow => 10;
        public override bool RequiresUniqueEmail => true;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Hashed;
        public override int MinRequiredPasswordLength => 1;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override string PasswordStrengthRegularExpression => string.Empty;

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
        public override bool ValidateUser(string username, string password) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override MembershipUser GetUser(string username, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
    }
}

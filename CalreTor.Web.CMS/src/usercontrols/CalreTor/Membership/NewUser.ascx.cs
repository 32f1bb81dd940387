using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using CMS.CalreTor.Framework.Web;
using CMS.CalreTor.Business.UserManager;
using CalreTor.Business.Gigya;

using CalreTor.Utilities;

namespace CalreTor.Web.CMS.usercontrols.CalreTor.Membership
{
    public partial class NewUser : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string uid = CookieManager.GetCookieValue("gigyaInfo", "UID");
            string provider = CookieManager.GetCookieValue("gigyaInfo", "loginProvider");

            bool validGigyaCookie = !(uid.IsNullOrEmpty() || provider.IsNullOrEmpty());
            if (!validGigyaCookie)
            {
                // this is an admin error become user does not have provider or UID and first time model
                // does not apply.
                FormsAuthentication.RedirectToLoginPage();
            }

            // this is a first time use of the website where the user is singed in via provider but does not have a account
            // with this site yet.

            // create the welcome message
            var firstName = CookieManager.GetCookieValue("gigyaInfo", "firstName");
            var lastName = CookieManager.GetCookieValue("gigyaInfo", "lastName");
            var userNickName = CookieManager.GetCookieValue("gigyaInfo", "nickname");
            var userEmail = CookieManager.GetCookieValue("gigyaInfo", "email");
            var profileImageUrl = CookieManager.GetCookieValue("gigyaInfo", "thumbnailURL");

            string displayName = string.Empty;
            if (firstName.IsNotNullAndNotEmpty())
                displayName = firstName + " ";
            if (lastName.IsNotNullAndNotEmpty())
                displayName = displayName + lastName + " ";
            if (displayName.IsNullOrEmpty() && userNickName.IsNotNullAndNotEmpty())
                displayName = userNickName;
            if (displayName.IsNullOrEmpty() && userEmail.IsNotNullAndNotEmpty())
                displayName = userEmail;

            StringBuilder message = new StringBuilder();
            message.AppendFormat("Hello {0},<br/>Welcome to CalreTor.com!<br/><br/>", HttpUtility.HtmlEncode(displayName));
            message.AppendFormat("You are trying to sign-in using your <b>{0}</b> credentials for the first time. Please complete this form to create you account with this site.<br/><br/>", HttpUtility.HtmlEncode(provider));
            message.AppendFormat("Once your CalreTor.com account is created, you can easily login just using your this social credentials. No need to remember any new user id or passsword.");
            ltlWelcomeMsg.Text = message.ToString();

            // apply the provider image for the identity provider.
            if (provider.IsNotNullAndNotEmpty())
                loginProviderImage.ImageUrl = CommonHelper.GetLoginProviderImage(provider);

            // hide image of not found.
            if (loginProviderImage.ImageUrl.IsNullOrEmpty())
                loginProviderImage.Visible = false;

            // display the name of the user.
            ltlDisplayName.Text = HttpUtility.HtmlEncode(displayName);

            if (profileImageUrl.IsNotNullAndNotEmpty())
            {
                profilePicImage.ImageUrl = profileImageUrl;
            }
            else
            {
                profilePicImage.ImageUrl = CommonHelper.GetDefailtProfilePicUrl();
            }

            // fill in email on the form, on first load only, if not null and also if it is a value
            // email then hide the confirm email box.
            if (!IsPostBack && userEmail.IsNotNullAndNotEmpty() && StringUtils.IsValidEMailID(userEmail))
            {
                EmailTextBox.Text = userEmail;
                EmailTextBox2.Text = userEmail;
                ConfirmEmailRow.Visible = false;
            }
        }

        protected void SignupButton_Click(object sender, EventArgs e)
        {
            string uid = CookieManager.GetCookieValue("gigyaInfo", "UID");

            UserCreationStatus status = UserCreationStatus.failure;

            if (EmailTextBox.Text == EmailTextBox2.Text && StringUtils.IsValidEMailID(EmailTextBox.Text) 
                &&  uid.IsNotNullAndNotEmpty() && GigyaHelper.GetGigyaUserFromQS(Request.Cookies["gigyaInfo"].Values) != null)
            {
                status =  UserManager.CreateUser(uid, EmailTextBox.Text);
            }
            else
            {
                // error
            }

            if (status != UserCreationStatus.success)
            {
                ErrLiteral.Text = "Sorry your membership cannot be processed at of this time. Error has been reoprted.";
                ErrLiteral.Visible = true;
            }
        }
    }
}

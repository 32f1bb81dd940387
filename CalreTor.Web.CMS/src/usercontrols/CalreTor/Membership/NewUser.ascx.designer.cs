namespace CalreTor.Web.CMS.usercontrols.CalreTor.Membership
{
    public partial class NewUser
    {
        protected global::System.Web.UI.WebControls.Literal ltlWelcomeMsg;

        protected global::System.Web.UI.WebControls.Image profilePicImage;

        protected global::System.Web.UI.WebControls.Literal ltlDisplayName;

        protected global::System.Web.UI.WebControls.Image loginProviderImage;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox EmailTextBox;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow ConfirmEmailRow;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.TextBox EmailTextBox2;

        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;

        protected global::System.Web.UI.WebControls.Button SignupButton;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

        protected global::System.Web.UI.WebControls.Literal ErrLiteral;
    }
}

namespace CalreTor.Web.CMS.usercontrols.CalreTor.Membership
{
    public partial class NoService
    {
        protected global::System.Web.UI.WebControls.LoginView LoginView1;
    }
}

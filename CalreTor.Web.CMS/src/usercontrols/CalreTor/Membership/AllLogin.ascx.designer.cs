namespace CalreTor.Web.CMS.usercontrols.CalreTor.Membership
{
    public partial class AllLogin
    {
        protected global::System.Web.UI.WebControls.LoginView LoginView1;
    }
}

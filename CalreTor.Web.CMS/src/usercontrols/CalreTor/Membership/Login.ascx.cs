/*
 * Code-behind for a user control that holds LoginView1 and has no server-side logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CalreTor.Web.CMS.usercontrols.CalreTor.Membership
{
    public partial class Login : System.Web.UI.UserControl
    {
        /// <summary>
        /// Empty, so any content comes from the control's markup and LoginView1.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

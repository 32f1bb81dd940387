/*
 * Code-behind for a user control whose load handler runs no code.
 */
using System;
using System.Web.UI;

namespace CalreTor.Web.CMS.usercontrols.CalreTor.common
{
    public partial class Socalize : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

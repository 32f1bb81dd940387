using System.Web;
using CMS.CalreTor.Business.UserManager;
using CMS.CalreTor.Framework.Web;
using CalreTor.Utilities;

namespace CalreTor.Web.CMS.pages.user
{
    public class Logon : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;

            if (!request.IsAuthenticated)
            {
                LogonStatus status = LogonHelper.LogonGigyaUser(request.QueryString);
                switch (status)
                {
                    case LogonStatus.NewUser:
                        // write cookie log data.
                        CookieManager.WriteCookie("gigyaInfo", request.QueryString);

                        // this is the first ever login for this user so we need to take the email id
                        // and match with the provider and complete the signup process.
                        response.Redirect("~/membership/NewUser.aspx");

                        break;
                    case LogonStatus.Success:
                        break;
                    case LogonStatus.Failure:
                        break;
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }


    }
}

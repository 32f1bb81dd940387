/*
 * Checks that CookieHelper's auth and user-info cookies survive a round trip. One request writes
 * them, and a second request, given copies of the first response's cookies, reads them back.
 * Runner does the work inside an ASP.NET application host so that HttpContext.Current can be set,
 * and the test compares the six strings it returns.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using CMS.CalreTor.Framework.Web;
using Xunit;

namespace BackEnd.Tests
{
    public class CookieTests
    {
        // Runs inside an ASP.NET app domain: writes the cookies in one request, then reads them in
        // the next one, which carries what the first response set.
        public class Runner : MarshalByRefObject
        {
            public string[] RoundTrip()
            {
                var first = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
                HttpContext.Current = first;
                CookieHelper.WriteAuthCookies("facebook", "uid-1", "google", "g-1");
                bool written = CookieHelper.WriteUserInfoCookies("ada@example.com");

                var next = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
                // Only each cookie's name and value are copied into the next request, which is all
                // that reading them back relies on.
                foreach (string name in first.Response.Cookies)
                    next.Request.Cookies.Add(new HttpCookie(name, first.Response.Cookies[name].Value));
                HttpContext.Current = next;
                CookieHelper.ReadAuthCookies(out string authProvider, out string authUid, out string loginProvider, out string loginUid);
                CookieHelper.ReadUserInfoCookies(out string userName);
                return new[] { written.ToString(), authProvider, authUid, loginProvider, loginUid, userName };
            }
        }

        [Fact]
        public void AuthAndUserInfoCookiesRoundTrip()
        {
            // Runner derives from MarshalByRefObject, so the test calls it through a proxy into
            // the host's app domain.
            var runner = (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')));
            Assert.Equal(new[] { "True", "facebook", "uid-1", "google", "g-1", "ada@example.com" }, runner.RoundTrip());
        }
    }
}

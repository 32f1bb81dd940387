/*
 * Drives the running site over HTTP through the sign-in callback, the sign-up form and the home
 * page, and checks the responses, the cookies and, through DatabaseTests and GigyaHelper, what was
 * stored. One shared client follows no redirects and keeps no cookies, so each test reads the
 * Location and Set-Cookie headers itself and passes cookies on by hand. SignUp chains the steps a
 * new user takes: Logon redirects to the sign-up page with a gigyaInfo cookie, the page is fetched
 * for its form state, and the form is posted back with that cookie. Each test makes fresh
 * GUID-based UIDs so that stored rows from other runs do not match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using CalreTor.Business.Gigya;
using Xunit;

namespace BackEnd.Tests
{
    // Runs against the site that test.sh starts with start.sh.
    public class SiteTests
    {
        // As the site's web.config sets it.
        const string SiteSecret = "YOUR_GIGYA_SECRET_KEY";

        /// <summary>
        /// Redirects are off so tests can assert the 302 and its Location. Cookies are off so
        /// nothing carries over between requests or between tests sharing this static client.
        /// </summary>
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false })
        {
            // BACKEND_PORT picks the port; when it is unset, 8080 is used.
            BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("BACKEND_PORT") ?? "8080") + "/")
        };

        static HttpResponseMessage Send(HttpMethod method, string path, string cookie, HttpContent content = null)
        {
            // A null cookie sends the request without a Cookie header. The call blocks on Result,
            // so the facts stay synchronous.
            var request = new HttpRequestMessage(method, path) { Content = content };
            if (cookie != null)
                request.Headers.Add("Cookie", cookie);
            return Client.SendAsync(request).Result;
        }

        static HttpResponseMessage Logon(NameValueCollection query)
        {
            // Each value is escaped with EscapeDataString, so the '+', '/' and '=' of the Base64
            // signature arrive intact. Keys are sent as they are.
            string qs = string.Join("&", query.AllKeys.Select(k => k + "=" + Uri.EscapeDataString(query[k])));
            return Send(HttpMethod.Get, "pages/user/Logon.ashx?" + qs, null);
        }

        // The "name=value" of the cookie the response sets under this name, or null.
        static string SetCookie(HttpResponseMessage response, string name)
        {
            IEnumerable<string> values;
            if (!response.Headers.TryGetValues("Set-Cookie", out values))
                return null;
            // Only the "name=value" part before the first ';' is kept. The trailing '=' stops a
            // longer cookie name with the same prefix from matching, and if several match, the
            // first wins.
            return values.Select(v => v.Split(';')[0]).FirstOrDefault(v => v.StartsWith(name + "="));
        }

        static string Body(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        static string Field(string page, string id)
        {
            // Takes the value attribute that directly follows the given id. With no match,
            // Groups[1].Value is an empty string.
            return Regex.Match(page, "id=\"" + id + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        // Signs in with a new UID, then posts the sign-up form, with the cookie's UID changed to
        // forgedUid and the e-mail box holding email when given; gives the form page and the answer.
        static string[] SignUp(NameValueCollection query, string forgedUid = null, string email = null)
        {
            HttpResponseMessage logon = Logon(query);
            Assert.Equal(HttpStatusCode.Found, logon.StatusCode);
            // A first sign-in with an unknown UID must redirect to the sign-up page rather than
            // sign in.
            Assert.EndsWith("/membership/NewUser.aspx", logon.Headers.Location.ToString());
            string cookie = SetCookie(logon, "gigyaInfo");
            if (forgedUid != null)
                cookie = cookie.Replace("UID=" + query["UID"], "UID=" + forgedUid);

            string page = Body(Send(HttpMethod.Get, "membership/NewUser.aspx", cookie));
            // The view state and event validation read from the GET are posted back so the server
            // takes the post as that form's postback. A null email posts the signed query's
            // address.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "__VIEWSTATE", Field(page, "__VIEWSTATE") },
                { "__EVENTVALIDATION", Field(page, "__EVENTVALIDATION") },
                { "NewUser1$EmailTextBox", email ?? query["email"] },
                { "NewUser1$SignupButton", "Sign up" }
            });
            // Index 0 is the form page from the GET and index 1 is the body answering the post.
            return new[] { page, Body(Send(HttpMethod.Post, "membership/NewUser.aspx", cookie, form)) };
        }

        [Fact]
        public void NewUserSignsUpThenSignsInWithTheAuthCookie()
        {
            string uid = "site-" + Guid.NewGuid().ToString("N");
            NameValueCollection query = Signing.SignedQuery(uid, SiteSecret);
            string[] signUp = SignUp(query);
            // Exactly one row is stored for the new UID.
            Assert.Single(DatabaseTests.StoredRows(uid));
            Assert.Contains("Hello Ada Lovelace", signUp[0]);
            Assert.Contains("<b>facebook</b>", signUp[0]);
            Assert.Contains("value=\"" + uid + "@example.com\"", signUp[0]);
            Assert.DoesNotContain("EmailTextBox2", signUp[0]);
            Assert.DoesNotContain("Sorry", signUp[1]);
            // After sign-up, the registration lookup gives the e-mail stored for this UID.
            Assert.Equal(uid + "@example.com", GigyaHelper.IsGigyaUserRegistered(uid));

            // The same signed query sent after sign-up must now sign in: it sets an .ASPXAUTH
            // cookie and no gigyaInfo cookie.
            HttpResponseMessage logon = Logon(query);
            Assert.Equal(HttpStatusCode.Found, logon.StatusCode);
            string auth = SetCookie(logon, ".ASPXAUTH");
            Assert.NotNull(auth);
            Assert.Null(SetCookie(logon, "gigyaInfo"));

            string home = Body(Send(HttpMethod.Get, "index.aspx", auth));
            // Each of the three controls must render its signed-in template naming the user's
            // e-mail.
            foreach (string control in new[] { "Login", "AllLogin", "NoService" })
                Assert.Contains("<p class=\"" + control + "-loggedin\">Signed in as <span>" + uid + "@example.com</span>", home);
        }

        [Fact]
        public void SecondSignUpWithTheSameEmailShowsTheError()
        {
            NameValueCollection first = Signing.SignedQuery("site-" + Guid.NewGuid().ToString("N"), SiteSecret);
            NameValueCollection second = Signing.SignedQuery("site-" + Guid.NewGuid().ToString("N"), SiteSecret);
            // Both users now carry the same address. The second sign-up must be refused, and
            // IsGigyaUserRegistered must then give an empty string for its UID.
            second["email"] = first["email"];
            Assert.DoesNotContain("Sorry", SignUp(first)[1]);
            Assert.Contains("Sorry your membership cannot be processed", SignUp(second)[1]);
            Assert.Equal(string.Empty, GigyaHelper.IsGigyaUserRegistered(second["UID"]));
        }

        [Fact]
        public void SignUpTakesOnlyTheSignedUidAndTheEnteredEmail()
        {
            string uid = "site-" + Guid.NewGuid().ToString("N");
            string forged = "site-" + Guid.NewGuid().ToString("N");
            NameValueCollection query = Signing.SignedQuery(uid, SiteSecret);
            // A cookie whose UID differs from the signed one must get the error page, and nothing
            // may be registered under the forged UID.
            Assert.Contains("Sorry", SignUp(query, forged)[1]);
            Assert.Equal(string.Empty, GigyaHelper.IsGigyaUserRegistered(forged));

            // This post enters an address that differs from the signed query's, so the address
            // then registered for uid must not be the query's.
            SignUp(query, email: "changed-" + query["email"]);
            Assert.NotEqual(query["email"], GigyaHelper.IsGigyaUserRegistered(uid));
        }

        [Fact]
        public void WrongSignatureDoesNothing()
        {
            string uid = "site-" + Guid.NewGuid().ToString("N");
            // Signed with a key other than SiteSecret, the callback answers 200 instead of
            // redirecting, sets no gigyaInfo cookie and stores no row.
            HttpResponseMessage logon = Logon(Signing.SignedQuery(uid, "another secret"));
            Assert.Equal(HttpStatusCode.OK, logon.StatusCode);
            Assert.Null(SetCookie(logon, "gigyaInfo"));
            Assert.Empty(DatabaseTests.StoredRows(uid));
        }

        [Fact]
        public void AnonymousVisitorSeesAnonymousTemplatesAndNoSignUpPage()
        {
            // With no cookie, all three controls render their anonymous template, and the sign-up
            // page redirects back to index.aspx.
            string home = Body(Send(HttpMethod.Get, "index.aspx", null));
            foreach (string control in new[] { "Login", "AllLogin", "NoService" })
                Assert.Contains("<p class=\"" + control + "-anonymous\">", home);
            Assert.Contains("class=\"socalize\"", home);

            HttpResponseMessage signUp = Send(HttpMethod.Get, "membership/NewUser.aspx", null);
            Assert.Equal(HttpStatusCode.Found, signUp.StatusCode);
            Assert.EndsWith("/index.aspx", signUp.Headers.Location.ToString());
        }
    }
}

/*
 * Checks an e-mail ID against one pattern. Null gives false, and "ada@example" fails because its
 * domain has no dotted ending of two or more letters.
 */
using System.Text.RegularExpressions;

namespace CalreTor.Utilities
{
    public static class StringUtils
    {
        private static readonly Regex EMailRegex = new Regex(@"^[\w.%+-]+@[\w-]+(\.[\w-]+)*\.[A-Za-z]{2,}$");

        public static bool IsValidEMailID(string email)
        {
            return email != null && EMailRegex.IsMatch(email);
        }
    }
}

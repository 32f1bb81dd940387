/*
 * These are extension forms of string.IsNullOrEmpty, so value.IsNullOrEmpty() works on a null
 * string without throwing.
 */
namespace CalreTor.Utilities
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullAndNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}

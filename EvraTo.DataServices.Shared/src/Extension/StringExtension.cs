/*
 * Truncates strings to a maximum length; null and empty inputs come back unchanged.
 */
namespace EvraTo.DataServices.Shared.Extension
{
    public static class StringExtension
    {
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            // For example, "abcdef" with 3 gives "abc", while a negative maxLength throws.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}

using System.Globalization;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Formats text for display.
    /// </summary>
    public static class FormatHelper
    {
        /// <summary>
        /// Writes each word of <paramref name="text"/> with a capital first letter and the rest in
        /// lower case ("JOHN o'NEIL" becomes "John O'neil"); null or blank text is returned as it is.
        /// </summary>
        public static string ConvertTitleCase(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }

            var textInfo = CultureInfo.CurrentCulture.TextInfo;
            return textInfo.ToTitleCase(textInfo.ToLower(text));
        }
    }
}

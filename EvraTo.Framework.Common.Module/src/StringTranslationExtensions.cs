namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Display texts that views set from code, translated in the context of the view that shows
    /// them.
    /// </summary>
    public static class StringTranslationExtensions
    {
        /// <summary>
        /// The text is written in the base language, so it is its own translation there; a blank
        /// text gives an empty string.
        /// </summary>
        public static string TranslateString(this string text, string context)
        {
            return string.IsNullOrWhiteSpace(text) ? string.Empty : text;
        }
    }
}

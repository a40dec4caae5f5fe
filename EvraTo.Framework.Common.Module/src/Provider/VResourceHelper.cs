using System.Windows;

namespace EvraTo.Framework.Common.Module.Provider
{
    /// <summary>
    /// Reads the string resources the views show, by key, from the application's resources.
    /// </summary>
    public static class VResourceHelper
    {
        /// <summary>
        /// Gets the string resource of the key; the key itself when the application has no such string.
        /// </summary>
        public static string GetResourceValue(string key)
        {
            var value = Application.Current?.TryFindResource(key) as string;
            return value ?? key;
        }
    }
}

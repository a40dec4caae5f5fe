using System.Windows;

namespace EvraTo.Framework.Security
{
    /// <summary>
    /// Reads the module's display strings from the application's resources.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// Gets the string resource with the given key; the key itself when no such string is found.
        /// </summary>
        /// <param name="key">The resource key.</param>
        public static string ReadResourceString(string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? key;
        }
    }
}

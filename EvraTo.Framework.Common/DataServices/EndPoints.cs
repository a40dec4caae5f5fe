using System.Configuration;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// The settings of the services the program talks to, as App.config holds them.
    /// </summary>
    public static class EndPoints
    {
        /// <summary>
        /// Gets the appSettings value of the key; null when the key is not set.
        /// </summary>
        public static string GetAppSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}

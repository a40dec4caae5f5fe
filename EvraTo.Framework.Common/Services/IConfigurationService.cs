namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Reads and stores user settings.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Gets the setting <paramref name="key"/>, or <paramref name="defaultValue"/> when it is not set or not of type <typeparamref name="T"/>.
        /// </summary>
        T GetValue<T>(string key, T defaultValue);

        /// <summary>
        /// Sets the setting <paramref name="key"/>; when <paramref name="save"/> is true the settings are written at once.
        /// </summary>
        void Update(string key, string value, bool save);

        /// <summary>
        /// Writes the settings.
        /// </summary>
        void Save();
    }
}

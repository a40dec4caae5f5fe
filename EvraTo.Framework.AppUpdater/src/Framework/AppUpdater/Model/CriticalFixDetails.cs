namespace EvraTo.Framework.AppUpdater.Model
{
    /// <summary>
    /// Critical Fix Details
    /// </summary>
    public class CriticalFixDetails
    {
        /// <summary>
        /// Gets or sets the IsFileExists
        /// </summary>
        public bool IsFileExists { get; set; }
        /// <summary>
        /// Gets or sets the FileStream
        /// </summary>
        public byte[] FileStream { get; set; }
    }
}

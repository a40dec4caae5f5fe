namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The addresses of the web pages the modules show, as the installation's configuration gives them.
    /// </summary>
    public class ManifestConfiguration
    {
        /// <summary>
        /// Gets or sets the address of the purpose code maintainer page.
        /// </summary>
        public string PurposeCodeMaintainerUrl { get; set; }

        /// <summary>
        /// Gets or sets the address of the report detail page.
        /// </summary>
        public string ReportDetailUrl { get; set; }
    }
}

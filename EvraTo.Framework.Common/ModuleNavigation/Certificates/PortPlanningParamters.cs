namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// The values a view of the Certificates area is opened with.
    /// </summary>
    public class PortPlanningParamters
    {
        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets SelectedCertificateId.
        /// </summary>
        public string SelectedCertificateId { get; set; }
    }
}

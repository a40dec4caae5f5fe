namespace EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication
{
    /// <summary>
    /// The values a view of the DatabaseReplication area is opened with.
    /// </summary>
    public class DatabaseReplicationParameter
    {
        /// <summary>
        /// Gets or sets CertificateDetail.
        /// </summary>
        public object CertificateDetail { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets OnSaveChanged.
        /// </summary>
        public System.Action<object> OnSaveChanged { get; set; }

        /// <summary>
        /// Gets or sets PackageListingRequest.
        /// </summary>
        public EvraTo.Contracts.Custom.Replication.PackageDetailRequest PackageListingRequest { get; set; }

        /// <summary>
        /// Gets or sets ScdId.
        /// </summary>
        public string ScdId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }
    }
}

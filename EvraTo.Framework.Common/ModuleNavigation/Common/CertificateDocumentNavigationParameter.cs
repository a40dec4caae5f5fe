namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class CertificateDocumentNavigationParameter
    {
        /// <summary>
        /// Gets or sets JobType.
        /// </summary>
        public string JobType { get; set; }

        /// <summary>
        /// Gets or sets IsEnableGroupType.
        /// </summary>
        public bool IsEnableGroupType { get; set; }

        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets JobName.
        /// </summary>
        public string JobName { get; set; }

        /// <summary>
        /// Gets or sets JobSubTypeName.
        /// </summary>
        public string JobSubTypeName { get; set; }

        /// <summary>
        /// Gets or sets MappedCertificateDocumentsList.
        /// </summary>
        public object MappedCertificateDocumentsList { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}

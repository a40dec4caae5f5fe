using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// The values a view of the Certificates area is opened with.
    /// </summary>
    public class CertificatesStartParameter
    {
        /// <summary>
        /// Gets or sets the filter the view opens with; created with the parameter, so callers set its members.
        /// </summary>
        public CertificatesStartFilter Filter { get; set; } = new CertificatesStartFilter();

        /// <summary>
        /// Gets or sets CertificateFilter.
        /// </summary>
        public CertificatePreviewFilter CertificateFilter { get; set; }

        /// <summary>
        /// Gets or sets IsFromVesselDashboard.
        /// </summary>
        public bool IsFromVesselDashboard { get; set; }

        /// <summary>
        /// Gets or sets IsFromPortPlanning.
        /// </summary>
        public bool IsFromPortPlanning { get; set; }

        /// <summary>
        /// Gets or sets PortParameters.
        /// </summary>
        public EvraTo.Framework.Common.ModuleNavigation.Certificates.PortPlanningParamters PortParameters { get; set; }

        /// <summary>
        /// Gets or sets VesselCertificateId.
        /// </summary>
        public object VesselCertificateId { get; set; }

        /// <summary>
        /// Gets or sets CertificateRangeTypes.
        /// </summary>
        public object CertificateRangeTypes { get; set; }

        /// <summary>
        /// Gets or sets CertificateId.
        /// </summary>
        public string CertificateId { get; set; }

        /// <summary>
        /// Gets or sets CertificateNumber.
        /// </summary>
        public string CertificateNumber { get; set; }

        /// <summary>
        /// Gets or sets CertificateStatus.
        /// </summary>
        public object CertificateStatus { get; set; }

        /// <summary>
        /// Gets or sets IsFromOrders.
        /// </summary>
        public bool IsFromOrders { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}

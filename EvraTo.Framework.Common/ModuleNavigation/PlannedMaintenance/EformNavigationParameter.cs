namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class EformNavigationParameter
    {
        /// <summary>
        /// Gets or sets SelectedReportFormEtpId.
        /// </summary>
        public string SelectedReportFormEtpId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets EfhId.
        /// </summary>
        public string EfhId { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets PwhId.
        /// </summary>
        public string PwhId { get; set; }

        /// <summary>
        /// Gets or sets ReportEformTemplateName.
        /// </summary>
        public string ReportEformTemplateName { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderId.
        /// </summary>
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets EtpId.
        /// </summary>
        public string EtpId { get; set; }

        /// <summary>
        /// Gets or sets OnEformSelectedToMap.
        /// </summary>
        public System.Action<string> OnEformSelectedToMap { get; set; }
    }
}

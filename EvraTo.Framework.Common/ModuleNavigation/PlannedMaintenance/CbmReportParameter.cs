namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class CbmReportParameter
    {
        /// <summary>
        /// Gets or sets WorkOrderHistoryId.
        /// </summary>
        public string WorkOrderHistoryId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}

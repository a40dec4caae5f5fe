namespace EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns
{
    /// <summary>
    /// The values a view of the DrillsAndCampaigns area is opened with.
    /// </summary>
    public class DrillsAndCampaignsParameter
    {
        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime FromDate { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime ToDate { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets SelectedDayCount.
        /// </summary>
        public int SelectedDayCount { get; set; }

        /// <summary>
        /// Gets or sets VdcId.
        /// </summary>
        public string VdcId { get; set; }

        /// <summary>
        /// Gets or sets IsDue.
        /// </summary>
        public bool IsDue { get; set; }

        /// <summary>
        /// Gets or sets IsOverDue.
        /// </summary>
        public bool IsOverDue { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets VdhId.
        /// </summary>
        public string VdhId { get; set; }

        /// <summary>
        /// Gets or sets CanEditView.
        /// </summary>
        public bool CanEditView { get; set; }

        /// <summary>
        /// Gets or sets GroupIds.
        /// </summary>
        public System.Collections.Generic.List<string> GroupIds { get; set; }

        /// <summary>
        /// Gets or sets IsFromDashboard.
        /// </summary>
        public bool IsFromDashboard { get; set; }

        /// <summary>
        /// Gets or sets SelectedId.
        /// </summary>
        public object SelectedId { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets VesselDetail.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview VesselDetail { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }
    }
}

namespace EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard
{
    /// <summary>
    /// The values a view of the SentinelDashboard area is opened with.
    /// </summary>
    public class SentinelDashboardNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets OfficeName.
        /// </summary>
        public string OfficeName { get; set; }

        /// <summary>
        /// Gets or sets SelectedModelDimensionId.
        /// </summary>
        public string SelectedModelDimensionId { get; set; }

        /// <summary>
        /// Gets or sets ShowCategoryDetailsView.
        /// </summary>
        public bool ShowCategoryDetailsView { get; set; }

        /// <summary>
        /// Gets or sets SubCategoryId.
        /// </summary>
        public string SubCategoryId { get; set; }
    }
}

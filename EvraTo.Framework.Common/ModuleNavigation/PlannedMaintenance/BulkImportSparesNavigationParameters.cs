namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class BulkImportSparesNavigationParameters
    {
        /// <summary>
        /// Gets or sets ComponentAreaHierarchyList.
        /// </summary>
        public object ComponentAreaHierarchyList { get; set; }

        /// <summary>
        /// Gets or sets InvalidSparesList.
        /// </summary>
        public object InvalidSparesList { get; set; }

        /// <summary>
        /// Gets or sets MappedComponent.
        /// </summary>
        public object MappedComponent { get; set; }

        /// <summary>
        /// Gets or sets VesselHeaderDetail.
        /// </summary>
        public object VesselHeaderDetail { get; set; }

        /// <summary>
        /// Gets or sets ExcludeInvalidSpares.
        /// </summary>
        public System.Action<bool> ExcludeInvalidSpares { get; set; }
    }
}

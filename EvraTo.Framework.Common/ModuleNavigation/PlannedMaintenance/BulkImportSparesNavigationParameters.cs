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
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> ComponentAreaHierarchyList { get; set; }

        /// <summary>
        /// Gets or sets InvalidSparesList.
        /// </summary>
        public object InvalidSparesList { get; set; }

        /// <summary>
        /// Gets or sets MappedComponent.
        /// </summary>
        public EvraTo.Contracts.Custom.PlannedMaintenance.VesselInventoryEquip MappedComponent { get; set; }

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

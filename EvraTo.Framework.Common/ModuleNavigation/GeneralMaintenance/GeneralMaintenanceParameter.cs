namespace EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance
{
    /// <summary>
    /// The values a view of the GeneralMaintenance area is opened with.
    /// </summary>
    public class GeneralMaintenanceParameter
    {
        /// <summary>
        /// Gets or sets CompanyId.
        /// </summary>
        public string CompanyId { get; set; }

        /// <summary>
        /// Gets or sets IsEdit.
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action OnSaveAction { get; set; }
    }
}

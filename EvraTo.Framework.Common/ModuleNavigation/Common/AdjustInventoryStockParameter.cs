using EvraTo.Contracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class AdjustInventoryStockParameter
    {
        /// <summary>
        /// Gets or sets SelectedSpare.
        /// </summary>
        public SearchPartResponse SelectedSpare { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SaveAction.
        /// </summary>
        public System.Action<bool> SaveAction { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }
    }
}

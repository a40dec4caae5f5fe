/*
 * Collects the fixed string keys this module shares: its name and icon resource key, view keys,
 * refresh and update message keys, parameter keys and user-facing text.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PCInventory
{
    public static class Constants
    {
        public const string IsNew = "IsNew";

        public const string ModuleIcon = "InvoiceGeometry";

        public const string ModuleName = "PCInventory";

        public const string StartView = "PcInventoryStartView";

        public const string AddEditPcInventoryDialogView = "AddEditPcInventoryDialogView";

        public const string PcInventoryRefresh = "PcInventoryRefresh";

        public const string UpdateSideListItem = "UpdateSideListItem";

        public const string VesselId = "VesselId";

        public const string VesselsListView = "VesselsListView";

        /// <summary>
        /// These two are static fields rather than constants, so callers read their current value
        /// at run time.
        /// </summary>
        public static string InventoryStatus = "Status";

        public static string InvalidFile = "Invalid file.";
    }
}

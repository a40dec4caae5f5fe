
/*
 * Holds fixed user-facing texts for the PC inventory screens: a confirmation prompt and the
 * success, not-found and duplicate-scan notices.
 */
namespace EvraTo.Framework.PCInventory
{
    public static class Messages
    {
        public const string NoDetailsFound = "No details found.";
        public const string DriveDeletedMessage = "Drive deleted successfully.";
        public const string PcInventoryDeleteConfirm = "Do you really want to delete the selected PC inventory?";
        public const string PhysicalDriveDeletedMessage = "Physical drive deleted successfully.";
        public const string SoftwareDeletedMessage = "Software deleted successfully.";
        public const string PcDetailsCreateSuccess = "PC inventory created successfully.";
        public const string PcDetailsEditSuccess = "PC inventory edited successfully.";
        public const string PcDetailsDeleteSuccess = "PC inventory deleted successfully.";
        /// <summary>
        /// Text for a scan that matches a PC already stored; it asks the user to update that
        /// existing record instead of creating another.
        /// </summary>
        public const string MACAlreadyExists = "We already have scanned details of this PC. Kindly select same record to update";
    }
}

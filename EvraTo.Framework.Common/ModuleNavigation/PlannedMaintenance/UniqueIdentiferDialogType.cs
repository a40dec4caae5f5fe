namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The mode the unique identifier (serial number) dialog of a spare is opened in.
    /// </summary>
    public enum UniqueIdentiferDialogType
    {
        Create,
        Edit,
        View,
        GoodReceipt,
        ViewForInventoryUpdate,
        ViewForPurchaseOrder,
        AddIdentifier,
        ViewAndEdit,
        ViewOnly
    }
}

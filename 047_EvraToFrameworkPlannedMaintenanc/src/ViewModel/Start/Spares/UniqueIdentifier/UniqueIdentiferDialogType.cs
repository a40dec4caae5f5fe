namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UniqueIdentifier
{
    /// <summary>
    /// The ways the unique identifier dialog opens: to create, add or edit identifiers, from a
    /// good receipt, or to view them.
    /// </summary>
    public enum UniqueIdentiferDialogType
    {
        Create,
        AddIdentifier,
        Edit,
        GoodReceipt,
        View,
        ViewAndEdit,
        ViewForInventoryUpdate,
        ViewForPurchaseOrder,
        ViewOnly,
    }
}

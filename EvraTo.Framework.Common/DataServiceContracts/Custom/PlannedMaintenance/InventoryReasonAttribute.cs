namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    public enum InventoryReasonAttribute
    {
        AssetManagementProjectRequired,
        InventoryAdjustment,
        UpdateStockBalance,
    }
}

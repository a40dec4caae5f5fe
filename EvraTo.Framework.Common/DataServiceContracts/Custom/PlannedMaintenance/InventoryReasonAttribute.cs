using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    /// <summary>
    /// Flags of an inventory reason's Attribute bit mask. The key is the member's number written as
    /// a string, except AssetManagementProjectRequired: it is tested as a bit of the mask, so it
    /// takes the project-required bit 4 (InventotyHistoryReasonAttribute.RequireProjectCode).
    /// </summary>
    public enum InventoryReasonAttribute
    {
        [EnumValueData(KeyValue = "4")]
        AssetManagementProjectRequired,
        [EnumValueData(KeyValue = "1")]
        InventoryAdjustment,
        [EnumValueData(KeyValue = "2")]
        UpdateStockBalance,
    }
}

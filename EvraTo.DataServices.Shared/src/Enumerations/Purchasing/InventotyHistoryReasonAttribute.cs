using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Integer values are set explicitly and out of order, and the keys are powers of two from 1 up
    /// to 16384. For example, RequireProjectCode is 6 with key 4. Several members share the display
    /// name "RequireReasonComment", so that name does not identify a member. The members added for
    /// the inventory movement screen take the key of the flag they stand for: HasFromAndToWarehouses
    /// is RequireWarehouse, HasObsoleteWarehouse AllowWarehouse, UseMovementReason
    /// RequireReasonComment, UseReasonAsInstruction AllowReasonComment, HasVessel RequireVessel and
    /// Required (the office) RequireOffice.
    /// </summary>
    public enum InventotyHistoryReasonAttribute
    {
        [EnumValueData(Name = "Active", KeyValue = "1")]
        Active = 0,
        [EnumValueData(Name = "AllowProjectCode", KeyValue = "2")]
        AllowProjectCode = 1,
        [EnumValueData(Name = "RequireProjectCode", KeyValue = "4")]
        RequireProjectCode = 6,
        [EnumValueData(Name = "AllowReasonComment", KeyValue = "8")]
        AllowReasonComment = 2,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "16")]
        RequireReasonComment = 7,
        [EnumValueData(Name = "AllowWarehouse", KeyValue = "32")]
        AllowWarehouse = 4,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "64")]
        RequireWarehouse = 9,
        [EnumValueData(Name = "AllowUnitCost", KeyValue = "128")]
        AllowUnitCost = 3,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "256")]
        RequireUnitCost = 8,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "1024")]
        StockTransfer = 12,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "512")]
        StockAllocation = 10,
        [EnumValueData(Name = "RequireReasonComment", KeyValue = "4096")]
        StockReceiving = 11,
        [EnumValueData(Name = "HiddenFromUser", KeyValue = "2048")]
        HiddenFromUser = 5,
        [EnumValueData(Name = "RequireVessel", KeyValue = "8192")]
        RequireVessel = 13,
        [EnumValueData(Name = "RequireOffice", KeyValue = "16384")]
        RequireOffice = 14,
        [EnumValueData(KeyValue = "64")]
        HasFromAndToWarehouses = 15,
        [EnumValueData(KeyValue = "32")]
        HasObsoleteWarehouse = 16,
        [EnumValueData(KeyValue = "8192")]
        HasVessel = 17,
        [EnumValueData(KeyValue = "16384")]
        Required = 18,
        [EnumValueData(KeyValue = "16")]
        UseMovementReason = 19,
        [EnumValueData(KeyValue = "8")]
        UseReasonAsInstruction = 20,
    }
}

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Names and keys equal the member names, so renaming a member also changes its stored lookup
    /// code. CompanyOnHodReasons is spelled as it stands in both name and key.
    /// </summary>
    public enum PurchAttributeLookupCode
    {
        [EnumValueData(Name = "CompanyComplianceType", KeyValue = "CompanyComplianceType")]
        CompanyComplianceType,

        [EnumValueData(Name = "CompanyOnHodReasons", KeyValue = "CompanyOnHodReasons")]
        CompanyOnHodReasons,

        [EnumValueData(Name = "CatalogSupplierQuality", KeyValue = "CatalogSupplierQuality")]
        CatalogSupplierQuality,

        [EnumValueData(Name = "PurchaseOrderType", KeyValue = "PurchaseOrderType")]
        PurchaseOrderType,

        [EnumValueData(Name = "PurchaseOrderPriority", KeyValue = "PurchaseOrderPriority")]
        PurchaseOrderPriority,

        [EnumValueData(Name = "EntityStockType", KeyValue = "EntityStockType")]
        EntityStockType,

        [EnumValueData(Name = "FastTrackPriorityReason", KeyValue = "FastTrackPriorityReason")]
        FastTrackPriorityReason,

        [EnumValueData(Name = "UrgentPriorityReason", KeyValue = "UrgentPriorityReason")]
        UrgentPriorityReason,

        [EnumValueData(Name = "IssueOrderOffice", KeyValue = "IssueOrderOffice")]
        IssueOrderOffice,

        [EnumValueData(Name = "WarehouseReceiptOrder", KeyValue = "WarehouseReceiptOrder")]
        WarehouseReceiptOrder,

        [EnumValueData(Name = "EntitySalesOrderStage", KeyValue = "EntitySalesOrderStage")]
        EntitySalesOrderStage,

        [EnumValueData(Name = "EntitySalesOrderStatus", KeyValue = "EntitySalesOrderStatus")]
        EntitySalesOrderStatus,

        [EnumValueData(Name = "EntitySalesQuoteCloseReason", KeyValue = "EntitySalesQuoteCloseReason")]
        EntitySalesQuoteCloseReason,

        [EnumValueData(Name = "EntityProjectType", KeyValue = "EntityProjectType")]
        EntityProjectType,
        [EnumValueData(Name = "EntityProjectStage", KeyValue = "EntityProjectStage")]
        EntityProjectStage,

        [EnumValueData(Name = "EntitySalesOrderLineStatus", KeyValue = "EntitySalesOrderLineStatus")]
        EntitySalesOrderLineStatus,

        [EnumValueData(Name = "EntityShipmentType", KeyValue = "EntityShipmentType")]
        EntityShipmentType,
    }
}

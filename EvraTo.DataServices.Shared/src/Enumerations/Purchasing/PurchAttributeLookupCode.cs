/*
 * Names lookup categories spanning purchasing, sales, project and shipment lookups; seventeen
 * carry a Name and KeyValue equal to the member name, and twenty more carry no attribute. Implicit
 * numbering gives CompanyComplianceType 0 through EntityShipmentType 16. The explicit values
 * continue from 17 with no gap up to Type at 36.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Names and keys equal the member names, so renaming a member also changes its stored lookup
    /// code. CompanyOnHodReasons is spelled as it stands in both name and key.
    /// </summary>
    public enum PurchAttributeLookupCode
    {
        /// <summary>
        /// Adding or reordering an attributed member shifts the implicit values after it. One more
        /// member placed before EntityShipmentType would make it 17, the same value as
        /// CmpHoldRefused.
        /// </summary>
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
        CmpHoldRefused = 17,
        CompanyHoldReason = 18,
        /// <summary>
        /// DELIVERYTYPE and DeliveryType differ only in letter case and hold 19 and 20, so a
        /// case-insensitive match on the name cannot tell them apart.
        /// </summary>
        DELIVERYTYPE = 19,
        DeliveryType = 20,
        EntityOrderExcludingReason = 21,
        EntityQuoteExcludingReason = 22,
        EosType = 23,
        PAT_SALES_SAVCLREASON = 24,
        PURSTAG = 25,
        PURSTS = 26,
        PorderLnStatus = 27,
        SAILBOOKING_PRIORITY_JUSTIFICATOIN_REASON = 28,
        SALES_ADMIN_PRIORITY_JUSTIFICATION_REASON = 29,
        SO = 30,
        SOSTATUS = 31,
        SalesOrderStatus = 32,
        StageCode = 33,
        /// <summary>
        /// Status, StatusCode and Type, like the other members without EnumValueData, have no
        /// lookup code of their own.
        /// </summary>
        Status = 34,
        StatusCode = 35,
        Type = 36,
    }
}

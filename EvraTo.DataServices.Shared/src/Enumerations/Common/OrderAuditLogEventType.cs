/*
 * Lists the kinds of order audit log events. EnumValueData gives each member a display name and a
 * fixed key string. The key strings are not in declaration order, and their digits do not follow
 * the member's integer value, so converting between a stored key and a member has to go through
 * the attribute, not arithmetic. No two members of this enum share a key. The same key strings do
 * appear in PPMAuditLogEventType with other meanings, so a key alone does not say which enum it
 * belongs to.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// No member has an explicit number, so each takes its position counting from zero.
    /// ConvertedToAuthorised is 0, RequisitionEntered is 1, and InvoiceDisputed, the sixty-fourth
    /// member, is 63. Inserting or moving a member shifts the integer value of every member after
    /// it while their keys stay the same, so anything that keeps the integer instead of the key
    /// would then read a different event. Appending new members after InvoiceDisputed leaves every
    /// existing value unchanged.
    /// </summary>
    public enum OrderAuditLogEventType
    {
        /// <summary>
        /// As an example of position and key diverging, this member is 0 but its key ends in 04,
        /// and the next member is 1 with a key ending in 29.
        /// </summary>
        [EnumValueData(Name = "Converted to Authorised", KeyValue = "GLAS00000004")]
        ConvertedToAuthorised,

        [EnumValueData(Name = "Requisition Entered", KeyValue = "GLAS00000029")]
        RequisitionEntered,

        [EnumValueData(Name = "Order Line(s) Transferred", KeyValue = "GLAS00000049")]
        OrderLinesTransferred,

        [EnumValueData(Name = "Requisition Split", KeyValue = "GLAS00000048")]
        RequisitionSplit,

        /// <summary>
        /// Here the Name text does not follow the identifier: it reads "Changed Status Code" for
        /// OrderStatusChanged. A display name therefore cannot be rebuilt by splitting the member
        /// name. The same is true of OrderAccountCodeChanged, OrderPriorityChanged,
        /// OrderNotesChanged and OrderPriorityReasonChanged below.
        /// </summary>
        [EnumValueData(Name = "Changed Status Code", KeyValue = "GLAS00000011")]
        OrderStatusChanged,

        [EnumValueData(Name = "Order Cancelled", KeyValue = "GLAS00000035")]
        OrderCancelled,

        [EnumValueData(Name = "Order Title Changed", KeyValue = "GLAS00000034")]
        OrderTitleChanged,

        [EnumValueData(Name = "Order Type Changed", KeyValue = "GLAS00000047")]
        OrderTypeChanged,

        [EnumValueData(Name = "Changed Account Code", KeyValue = "GLAS00000044")]
        OrderAccountCodeChanged,

        [EnumValueData(Name = "Changed Priority", KeyValue = "GLAS00000045")]
        OrderPriorityChanged,

        [EnumValueData(Name = "Miscellaneous", KeyValue = "GLAS00000046")]
        Miscellaneous,

        [EnumValueData(Name = "Order Note Changed", KeyValue = "GLAS00000033")]
        OrderNotesChanged,

        [EnumValueData(Name = "Order Authorised", KeyValue = "GLAS00000032")]
        OrderAuthorised,

        [EnumValueData(Name = "Supplier Attached", KeyValue = "GLAS00000025")]
        SupplierAttached,

        [EnumValueData(Name = "Supplier Detached", KeyValue = "GLAS00000026")]
        SupplierDetached,

        [EnumValueData(Name = "Supplier Currency Changed", KeyValue = "GLAS00000028")]
        SupplierCurrencyChanged,

        [EnumValueData(Name = "Purchase Order Added to Freight Order", KeyValue = "GLAS00000040")]
        PurchaseOrderAddedToFreightOrder,

        [EnumValueData(Name = "Invoice Authorised", KeyValue = "GLAS00000024")]
        InvoiceAuthorised,

        [EnumValueData(Name = "Changed Invoice", KeyValue = "GLAS00000009")]
        ChangedInvoice,

        [EnumValueData(Name = "Changed Order Accrual", KeyValue = "GLAS00000010")]
        ChangedOrderAccrual,

        /// <summary>
        /// The create, delete and update events for airway bills have consecutive keys ending 01 to
        /// 03, and those for flight details have keys ending 16 to 18. In both groups the
        /// declaration order matches the key order.
        /// </summary>
        [EnumValueData(Name = "Airway Bill Created", KeyValue = "GLAS00000001")]
        AirwayBillCreated,

        [EnumValueData(Name = "Airway Bill Deleted", KeyValue = "GLAS00000002")]
        AirwayBillDeleted,

        [EnumValueData(Name = "Airway Bill Updated", KeyValue = "GLAS00000003")]
        AirwayBillUpdated,

        [EnumValueData(Name = "Flight Details Created", KeyValue = "GLAS00000016")]
        FlightDetailsCreated,

        [EnumValueData(Name = "Flight Details Deleted", KeyValue = "GLAS00000017")]
        FlightDetailsDeleted,

        [EnumValueData(Name = "Flight Details Updated", KeyValue = "GLAS00000018")]
        FlightDetailsUpdated,

        [EnumValueData(Name = "Create Memo", KeyValue = "GLAS00000007")]
        CreateMemo,

        [EnumValueData(Name = "Quote Declined", KeyValue = "GLAS00000041")]
        QuoteDeclined,

        [EnumValueData(Name = "Quote Entered", KeyValue = "GLAS00000042")]
        QuoteEntered,

        [EnumValueData(Name = "Purchase Order issued", KeyValue = "GLAS00000038")]
        PurchaseOrderIssued,

        [EnumValueData(Name = "Invoice Created", KeyValue = "GLAS00000022")]
        InvoiceCreated,

        [EnumValueData(Name = "Order Line Quantity Changed", KeyValue = "GLAS00000037")]
        OrderLineQuantityChanged,

        [EnumValueData(Name = "Process Comparator Invoice", KeyValue = "GLAS00000055")]
        ProcessComparatorInvoice,

        [EnumValueData(Name = "Remove Freight Cargo", KeyValue = "GLAS00000054")]
        RemoveFreightCargo,

        [EnumValueData(Name = "Create Freight Order", KeyValue = "GLAS00000052")]
        CreateFreightOrder,

        [EnumValueData(Name = "Add Freight Cargo", KeyValue = "GLAS00000053")]
        AddFreightCargo,

        [EnumValueData(Name = "Delivery Date Changed", KeyValue = "GLAS00000012")]
        DeliveryDateChanged,

        [EnumValueData(Name = "Rollback Order", KeyValue = "GLAS00000056")]
        RollbackOrder,

        [EnumValueData(Name = "Add Technical Document", KeyValue = "GLAS00000050")]
        AddTechnicalDocument,

        [EnumValueData(Name = "Delete Technical Document", KeyValue = "GLAS00000051")]
        DeleteTechnicalDocument,

        [EnumValueData(Name = "Converted to Enquiry Stage", KeyValue = "GLAS00000005")]
        ConvertedtoEnquiryStage,

        [EnumValueData(Name = "Goods Received Confirmation", KeyValue = "GLAS00000020")]
        GoodsReceivedConfirmation,

        [EnumValueData(Name = "Changed Invoice Status", KeyValue = "GLAS00000008")]
        ChangedInvoiceStatus,

        [EnumValueData(Name = "Delivery Location Changed", KeyValue = "GLAS00000013")]
        DeliveryLocationChanged,

        [EnumValueData(Name = "Invoice Deleted", KeyValue = "GLAS00000023")]
        InvoiceDeleted,

        [EnumValueData(Name = "Supplier Changed", KeyValue = "GLAS00000027")]
        SupplierChanged,

        /// <summary>
        /// From QuoteUpdated down, the keys rise in declaration order: 58 through 74, then 77 for
        /// InvoiceDisputed.
        /// </summary>
        [EnumValueData(Name = "Quote Updated", KeyValue = "GLAS00000058")]
        QuoteUpdated,

        /// <summary>
        /// ChangeOrderCurrency and ChangeOrderCurrencyAmountChanged are separate members with
        /// separate keys. Code that records a currency change has to pick one of them explicitly.
        /// </summary>
        [EnumValueData(Name = "Change order currency", KeyValue = "GLAS00000059")]
        ChangeOrderCurrency,

        [EnumValueData(Name = "Supplier marked as preferred", KeyValue = "GLAS00000060")]
        SupplierMarkedAsPreferred,

        [EnumValueData(Name = "Supplier unmarked as preferred", KeyValue = "GLAS00000061")]
        SupplierUnmarkedAsPreferred,

        [EnumValueData(Name = "Change order currency (Amount changed)", KeyValue = "GLAS00000062")]
        ChangeOrderCurrencyAmountChanged,

        [EnumValueData(Name = "Receipt Of Order Confirmation", KeyValue = "GLAS00000063")]
        ReceiptOfOrderConfirmation,

        [EnumValueData(Name = "Requisition Authorised", KeyValue = "GLAS00000064")]
        RequisitionAuthorised,

        [EnumValueData(Name = "Order Closed", KeyValue = "GLAS00000065")]
        OrderClosed,

        [EnumValueData(Name = "Order Rejected", KeyValue = "GLAS00000066")]
        OrderRejected,

        /// <summary>
        /// This member is distinct from RequisitionSplit and has its own key, so the two are
        /// recorded as different event kinds.
        /// </summary>
        [EnumValueData(Name = "Requisition created through Split By", KeyValue = "GLAS00000067")]
        RequisitionCreatedThroughSplitBy,

        [EnumValueData(Name = "Dry Dock Flag Updated", KeyValue = "GLAS00000068")]
        DryDockFlagUpdated,

        [EnumValueData(Name = "Linked Orders", KeyValue = "GLAS00000069")]
        LinkedOrders,

        [EnumValueData(Name = "Unlinked Orders", KeyValue = "GLAS00000070")]
        UnlinkedOrders,

        [EnumValueData(Name = "Supplier Contacted", KeyValue = "GLAS00000071")]
        SupplierContacted,

        [EnumValueData(Name = "Project Code Changed", KeyValue = "GLAS00000072")]
        ProjectCodeChanged,

        [EnumValueData(Name = "Created from Belvito", KeyValue = "GLAS00000073")]
        CreatedFromBelvito,

        /// <summary>
        /// This is separate from OrderPriorityChanged, so a change of priority and a change of the
        /// reason for it are logged under different keys.
        /// </summary>
        [EnumValueData(Name = "Changed Priority Reason", KeyValue = "GLAS00000074")]
        OrderPriorityReasonChanged,

        [EnumValueData(Name = "Invoice Disputed", KeyValue = "GLAS00000077")]
        InvoiceDisputed,
    }
}

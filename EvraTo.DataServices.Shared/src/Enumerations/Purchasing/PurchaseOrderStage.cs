/*
 * Describes purchase order stages; each of the first five has three attributes giving a display
 * name and key, the PurchaseOrderStatus values allowed in that stage, and a short code. Implicit
 * numbering gives Requisition 0 to FreightOrder 4, matching EntityPurchaseOrderStage for those
 * five, and the explicit values start at 5 right after them. Members from Approved onward carry
 * none of the attributes, so they have no allowed-status list, key or short code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Each stage lists the statuses allowed within it through PurchaseStatus, along with a short
    /// code. OnHold and OrderCancelled appear under every stage.
    /// </summary>
    public enum PurchaseOrderStage
    {
        /// <summary>
        /// Each allowed-status list names its statuses one by one, so a status that belongs in a
        /// stage has to be listed here. Requisition lists two statuses of its own besides OnHold
        /// and OrderCancelled.
        /// </summary>
        [EnumValueData(Name = "Requisition", KeyValue = "Requisition")]
        [PurchaseStatus(PurchaseOrderStatus.DraftOfRequisition, PurchaseOrderStatus.Requisition, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "REQ")]
        Requisition,

        [EnumValueData(Name = "Enquiry", KeyValue = "Enquiry")]
        [PurchaseStatus(PurchaseOrderStatus.EnquiryOutstanding, PurchaseOrderStatus.EnquiryInProgress, PurchaseOrderStatus.TenderAwaitingAuthorisation, PurchaseOrderStatus.TenderAwaitingReview, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "ENQ")]
        Enquiry,

        /// <summary>
        /// The short code "Auth ENQ" is the only one with a space. This stage allows just
        /// TenderReadyForOrder besides OnHold and OrderCancelled.
        /// </summary>
        [EnumValueData(Name = "Authorised Enquiry", KeyValue = "Authorised Enquiry")]
        [PurchaseStatus(PurchaseOrderStatus.TenderReadyForOrder, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "Auth ENQ")]
        AuthorisedEnquiry,

        /// <summary>
        /// This stage takes the widest status list, covering issue, delivery, receipt and pro-forma
        /// invoice statuses.
        /// </summary>
        [EnumValueData(Name = "Purchase Order", KeyValue = "Purchase Order")]
        [PurchaseStatus(PurchaseOrderStatus.OrderIssued,PurchaseOrderStatus.OrderReadyEx_Works, PurchaseOrderStatus.DeliveryToAgent,
PurchaseOrderStatus.DeliveryToVessel,PurchaseOrderStatus.DeliveryToWarehouse,PurchaseOrderStatus.StoredAtWarehouse, PurchaseOrderStatus.ReceivedByAgent,PurchaseOrderStatus.ReceivedInTransit,PurchaseOrderStatus.ReceivedByVessel,PurchaseOrderStatus.ProFormaInvoiceReceived,PurchaseOrderStatus.PartOrderReceivedByVessel, PurchaseOrderStatus.OnHold , PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "PO")]
        PurchaseOrder,

        /// <summary>
        /// FreightOrder here names a member of PurchaseOrderStatus, which has no counterpart among
        /// the EntityPurchaseOrderStatus members.
        /// </summary>
        [EnumValueData(Name = "Freight Order", KeyValue = "Freight Order")]
        [PurchaseStatus(PurchaseOrderStatus.FreightOrder, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "FO")]
        FreightOrder,
        /// <summary>
        /// The explicit values here differ from EntityPurchaseOrderStage's: Authorisation is 8 here
        /// but 5 there. Converting a stage between the two enums by integer therefore holds only
        /// for 0 to 4.
        /// </summary>
        Approved = 5,
        Archived = 6,
        ArrangeFreight = 7,
        Authorisation = 8,
        AuthorizedAboardVessel = 9,
        Closed = 10,
        ConfirmedOrder = 11,
        CreatedOnVessel = 12,
        Delivered = 13,
        Delivery = 14,
        Draft = 15,
        ExternalQuote = 16,
        Finalized = 17,
        FreightManaged = 18,
        InProcess = 19,
        InReview = 20,
        InitiationPRStage = 21,
        InitiationStage = 22,
        MakePurchase = 23,
        New = 24,
        NotSet = 25,
        Order = 26,
        OrderAdministration = 27,
        OrderConfirmed = 28,
        OrderInvestigation = 29,
        Ordered = 30,
        OrderedStage = 31,
        PartialPODelivered = 32,
        Purchase = 33,
        PurchasingPhase = 34,
        Receive = 35,
        ReceivingPhase = 36,
        Rejected = 37,
        RequestForQuote = 38,
        RequestedQuote = 39,
        SUPPLIER_COMPARISON = 40,
        SelectSupplier = 41,
        SoftDelete = 42,
        /// <summary>
        /// TenderAwaitingReview is 43 as a stage here, apart from the PurchaseOrderStatus member of
        /// the same name that the Enquiry stage allows.
        /// </summary>
        TenderAwaitingReview = 43,
        WaitingForDelivery = 44,
        WaitingForInvoice = 45,
        Invoice = 46,
        Operator = 47,
        Supplier = 48,

    }
}

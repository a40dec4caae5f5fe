/*
 * Lists purchase order statuses; the first twenty-eight carry a display name and a short stored
 * code through EnumValueData, and the rest carry no attribute. The attributed members take
 * implicit values 0 to 27 in declaration order, so DraftOfRequisition is 0 and OrderClosed is 27,
 * and the explicit values start at 28 right after them. All twenty-eight codes are distinct, so a
 * stored code matches at most one member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Keys are short status codes of one or two letters; record status fields hold these codes.
    /// </summary>
    public enum EntityPurchaseOrderStatus
    {
        /// <summary>
        /// Inserting or moving an attributed member shifts every implicit value after it. One extra
        /// member anywhere above OrderClosed would make OrderClosed 28, the same value as
        /// AcceptedForDelivery.
        /// </summary>
        [EnumValueData(Name = "Draft Of Requisition", KeyValue = "PL")]
        DraftOfRequisition,

        [EnumValueData(Name = "On Hold", KeyValue = "OH")]
        OnHold,

        [EnumValueData(Name = "Order Cancelled", KeyValue = "ZZ")]
        OrderCancelled,

        /// <summary>
        /// Member name and display name differ, so lookups need to go through the key, not the
        /// name.
        /// </summary>
        [EnumValueData(Name = "Part Order Received", KeyValue = "PD")]
        PartOrderReceivedByVessel,

        /// <summary>
        /// The display name is "Received and Verified", not the member name.
        /// </summary>
        [EnumValueData(Name = "Received and Verified", KeyValue = "RV")]
        ReceivedByVessel,

        [EnumValueData(Name = "Pro-Forma Invoice Received", KeyValue = "PF")]
        ProFormaInvoiceReceived,

        [EnumValueData(Name = "Enquiry Outstanding", KeyValue = "EO")]
        EnquiryOutstanding,

        [EnumValueData(Name = "Requisition", KeyValue = "RE")]
        Requisition,

        /// <summary>
        /// This is the only one-letter key.
        /// </summary>
        [EnumValueData(Name = "Order Issued", KeyValue = "O")]
        OrderIssued,

        [EnumValueData(Name = "Tender Ready for Order", KeyValue = "TR")]
        TenderReadyForOrder,

        [EnumValueData(Name = "Tender Awaiting Authorisation", KeyValue = "TA")]
        TenderAwaitingAuthorisation,

        [EnumValueData(Name = "Tender Awaiting Review", KeyValue = "TQ")]
        TenderAwaitingReview,

        [EnumValueData(Name = "Tender Issued", KeyValue = "TI")]
        TenderIssued,

        [EnumValueData(Name = "Tender Awaiting Technical Information", KeyValue = "TH")]
        TenderAwaitingTechnicalInformation,

        /// <summary>
        /// The member name says unable to quote but the display name is "Tender Declined".
        /// </summary>
        [EnumValueData(Name = "Tender Declined", KeyValue = "TX")]
        UnableToQuote,

        [EnumValueData(Name = "Enquiry In Progress", KeyValue = "EP")]
        EnquiryInProgress,

        [EnumValueData(Name = "Delivery to Agent", KeyValue = "DA")]
        DeliveryToAgent,

        [EnumValueData(Name = "Delivery to Vessel", KeyValue = "DV")]
        DeliveryToVessel,

        [EnumValueData(Name = "Delivery to Warehouse", KeyValue = "DW")]
        DeliveryToWarehouse,

        [EnumValueData(Name = "Stored at Warehouse", KeyValue = "SW")]
        StoredAtWarehouse,

        [EnumValueData(Name = "Received by Agent", KeyValue = "RA")]
        ReceivedByAgent,

        [EnumValueData(Name = "Received in Transit", KeyValue = "RT")]
        ReceivedInTransit,

        [EnumValueData(Name = "Order Ready Ex-Works", KeyValue = "OX")]
        OrderReadyEx_Works,

        [EnumValueData(Name = "Delivery to Office", KeyValue = "DO")]
        DeliveryToOffice,

        [EnumValueData(Name = "Received by Office", KeyValue = "RO")]
        ReceivedByOffice,

        [EnumValueData(Name = "Not Received", KeyValue = "NR")]
        NotReceived,

        [EnumValueData(Name = "Rejected", KeyValue = "RJ")]
        Rejected,

        [EnumValueData(Name = "Order Closed", KeyValue = "OC")]
        OrderClosed,
        /// <summary>
        /// From here on the members have no EnumValueData, so they have no display name or code.
        /// Several sit beside attributed members of similar meaning but hold distinct values, such
        /// as Closed at 33 against OrderClosed at 27, and OrderRejected at 41 against Rejected at
        /// 26.
        /// </summary>
        AcceptedForDelivery = 28,
        AcceptedForDeliveryWithRestrictions = 29,
        Accrued = 30,
        Active = 31,
        CertReceived = 32,
        Closed = 33,
        CompletedRFQ = 34,
        EntityAtHm = 35,
        FinalApproval = 36,
        InitialApproval = 37,
        InvOutstanding = 38,
        InvPartDone = 39,
        OrderNotRecieved = 40,
        OrderRejected = 41,
        Ordered = 42,
        PartiallyReceived = 43,
        PendingApprovalByAccountDepartment = 44,
        Received = 45,
        Reconciled = 46,
        UnderReconciliation = 47,
        /// <summary>
        /// Cancelled is 48, a separate value from OrderCancelled at 2.
        /// </summary>
        Cancelled = 48,
        /// <summary>
        /// QuoteReceived and QuotePartiallyReceived have no explicit value and follow Cancelled as
        /// 49 and 50, so changing Cancelled's value moves them too.
        /// </summary>
        QuoteReceived,
        QuotePartiallyReceived,
    }
}

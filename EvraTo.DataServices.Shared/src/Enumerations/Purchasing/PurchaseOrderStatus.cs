/*
 * Fixes a number for each purchase order status. Members 0 to 26 carry an EnumValueData attribute
 * that pairs a display name with a short stored key, while the members from 27 to 215 carry none,
 * apart from two. Those two, DW and SW, are aliases: each reuses the number of DeliveryToWarehouse
 * or StoredAtWarehouse and repeats its attribute. Every number is written out, so moving lines
 * changes nothing, but changing a number changes what any stored or passed number means.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Purchase order status
    /// </summary>
    public enum PurchaseOrderStatus
    {
        /// <summary>
        /// Each member pairs a display name with the short key stored for the status; the key, not
        /// the enum number, is what has to match stored data.
        /// </summary>
        [EnumValueData(Name = "Delivery to Agent", KeyValue = "DA")]
        DeliveryToAgent = 0,

        [EnumValueData(Name = "Delivery to Vessel", KeyValue = "DV")]
        DeliveryToVessel = 1,
        /// <summary>
        /// DeliveryToWarehouse is number 2, and the alias DW further down shares it, so code that
        /// turns 2 back into a name may get either name.
        /// </summary>
        [EnumValueData(Name = "Delivery to Warehouse", KeyValue = "DW")]
        DeliveryToWarehouse = 2,
        /// <summary>
        /// EnquiryOutstanding (EO) and EnquiryInProgress (EP) differ only in the second letter of
        /// the key, and the unkeyed Enquiry at 85 is a third, separate number.
        /// </summary>
        [EnumValueData(Name = "Enquiry Outstanding", KeyValue = "EO")]
        EnquiryOutstanding = 3,
        [EnumValueData(Name = "Enquiry in progress", KeyValue = "EP")]
        EnquiryInProgress = 4,
        /// <summary>
        /// FreightOrder (key FO) is a separate value from the unkeyed Freight at 86.
        /// </summary>
        [EnumValueData(Name = "Freight Order", KeyValue = "FO")]
        FreightOrder = 5,
        /// <summary>
        /// NotReceived (NR) is the only one of the "received" statuses with a key; PendingReceived,
        /// PartiallyReceived and the rest below are separate unkeyed numbers.
        /// </summary>
        [EnumValueData(Name = "Not Received", KeyValue = "NR")]
        NotReceived = 6,
        /// <summary>
        /// This key is a single letter while every other status key here is two letters, so code
        /// that assumes a fixed key length must allow for it.
        /// </summary>
        [EnumValueData(Name = "Order Issued", KeyValue = "O")]
        OrderIssued = 7,
        /// <summary>
        /// OnHold (OH) is a different number from the unkeyed AuthorisationOnHold (43) and POOnHold
        /// (127).
        /// </summary>
        [EnumValueData(Name = "On Hold", KeyValue = "OH")]
        OnHold = 8,
        [EnumValueData(Name = "Order Ready Ex-Works", KeyValue = "OX")]
        OrderReadyEx_Works = 9,
        /// <summary>
        /// PartOrderReceivedByVessel has the key PD, whose letters do not come from its display
        /// name, so it has to be matched by key.
        /// </summary>
        [EnumValueData(Name = "Part Order Received by Vessel", KeyValue = "PD")]
        PartOrderReceivedByVessel = 10,
        [EnumValueData(Name = "Pro-Forma Invoice Received", KeyValue = "PF")]
        ProFormaInvoiceReceived = 11,
        /// <summary>
        /// DraftOfRequisition has the key PL rather than its name's initials, and the unkeyed Draft
        /// (84) and PLStage (119) are different numbers.
        /// </summary>
        [EnumValueData(Name = "Draft of Requisition", KeyValue = "PL")]
        DraftOfRequisition = 12,
        [EnumValueData(Name = "Received by Agent", KeyValue = "RA")]
        ReceivedByAgent = 13,
        /// <summary>
        /// Requisition (RE) is not the same member as the unkeyed AuthorisedRequisition or
        /// RequisitionToCOConfirmation further down.
        /// </summary>
        [EnumValueData(Name = "Requisition", KeyValue = "RE")]
        Requisition = 14,
        [EnumValueData(Name = "Rejected", KeyValue = "RJ")]
        Rejected = 15,
        [EnumValueData(Name = "Received in Transit", KeyValue = "RT")]
        ReceivedInTransit = 16,
        [EnumValueData(Name = "Received by Vessel", KeyValue = "RV")]
        ReceivedByVessel = 17,
        [EnumValueData(Name = "Stored at Warehouse", KeyValue = "SW")]
        StoredAtWarehouse = 18,
        [EnumValueData(Name = "Tender Awaiting Authorisation", KeyValue = "TA")]
        TenderAwaitingAuthorisation = 19,
        [EnumValueData(Name = "Tender Awaiting Technical Information", KeyValue = "TH")]
        TenderAwaitingTechnicalInformation = 20,
        [EnumValueData(Name = "Tender Issued", KeyValue = "TI")]
        TenderIssued = 21,
        [EnumValueData(Name = "Tender Ready for Order", KeyValue = "TR")]
        TenderReadyForOrder = 22,
        /// <summary>
        /// The member name and the display name differ here; the key "TX" is what ties it to stored
        /// data.
        /// </summary>
        [EnumValueData(Name = "Tender Declined", KeyValue = "TX")]
        UnableToQuote = 23,
        /// <summary>
        /// OrderCancelled (ZZ) is distinct from the unkeyed CancelPO, Cancelled, CancelledInVoyage
        /// and CancelledbyVendor.
        /// </summary>
        [EnumValueData(Name = "Order Cancelled", KeyValue = "ZZ")]
        OrderCancelled = 24,

        /// <summary>
        /// Added after the cancelled status, so the numbers follow the order of addition, not any
        /// status order.
        /// </summary>
        [EnumValueData(Name = "Tender Awaiting Review", KeyValue = "TQ")]
        TenderAwaitingReview = 25,

        /// <summary>
        /// Serves as the fallback value; its key is the literal text "NULL", not a null reference.
        /// </summary>
        [EnumValueData(Name = "NULL", KeyValue = "NULL")]
        Default = 26,
        /// <summary>
        /// From here through Unknown, members have no display name or stored key of their own, and
        /// only their name or number identifies them. The numbers climb by one in listing order,
        /// passing over the two aliases. The enum's zero value, as in an unset field, is
        /// DeliveryToAgent, not Default or Unknown.
        /// </summary>
        ACKReceived = 27,
        AID_Received = 28,
        AW = 29,
        AcceptComparatorInv = 30,
        Accepted = 31,
        Acknowledged = 32,
        AddtionalInfoReq = 33,
        All_Received = 34,
        Allocated = 35,
        AmendmentRequestByOthers = 36,
        ApprovalProcess = 37,
        ApprovalRequired = 38,
        Approved = 39,
        ApprovedForSupply = 40,
        Archived = 41,
        AtForwarder = 42,
        AuthorisationOnHold = 43,
        Authorised = 44,
        AuthorisedRequisition = 45,
        Authorization_In_Progress = 46,
        Awaiting = 47,
        AwaitingCI = 48,
        AwaitingForDelivery = 49,
        BiddingFailed = 50,
        CancelPO = 51,
        Cancelled = 52,
        CancelledInVoyage = 53,
        CancelledbyVendor = 54,
        CargoAccepted = 55,
        CertificateReceived = 56,
        ClaimRejected = 57,
        ClaimSuccessful = 58,
        Close = 59,
        Closed = 60,
        Completed = 61,
        CompletedwithCompensation = 62,
        CompletetalteFen = 63,
        Confirmed = 64,
        ConfirmedDeviations = 65,
        ConfirmedInVoyage = 66,
        CreateEnquiry = 67,
        CreatedInPorts = 68,
        /// <summary>
        /// DW repeats the attribute of DeliveryToWarehouse and takes its number 2, so no member
        /// holds 69. Enum.GetValues lists 2 twice, and ToString on 2 may give either name.
        /// </summary>
        [EnumValueData(Name = "Delivery to Warehouse", KeyValue = "DW")]
        DW = DeliveryToWarehouse,
        Decline = 70,
        Declined = 71,
        DeclinedSupplierNotify = 72,
        Delete = 73,
        Deleted = 74,
        Delivered = 75,
        DeliveredP = 76,
        DeliveryAgreed = 77,
        DeliveryNotesRequired = 78,
        DeliveryOnWay = 79,
        DeliveryReady = 80,
        DeliveryUploaded = 81,
        DesignatedBeingProcessed = 82,
        Done = 83,
        Draft = 84,
        Enquiry = 85,
        Freight = 86,
        GoodsAllocated = 87,
        GoodsReceived = 88,
        GoodsReturned = 89,
        Goods_Ordered = 90,
        Goods_Section = 91,
        InTransit = 92,
        In_Process = 93,
        IncompleteEnquiry = 94,
        Inmarket = 95,
        Inpurchase = 96,
        InternalProcessing = 97,
        InvoiceApproved = 98,
        InvoiceReceived = 99,
        Invoiced = 100,
        IssuedToVendor = 101,
        JobAvailable = 102,
        JobIdRequired = 103,
        MonthlyJob = 104,
        New = 105,
        NoUpdate = 106,
        NotReIssued = 107,
        NotStarted = 108,
        OnOrder = 109,
        Open = 110,
        Open_CertsNotReceived = 111,
        OrderConfirmed = 112,
        OrderSend = 113,
        /// <summary>
        /// OrderSend (113) and OrderSent (114) are separate numbers, so a lookup by name must spell
        /// the last letter exactly.
        /// </summary>
        OrderSent = 114,
        Ordered = 115,
        OrdersPlaced = 116,
        Orders_in_progress = 117,
        Overdue = 118,
        PLStage = 119,
        PO = 120,
        POAckByVessel = 121,
        POAcknowledged = 122,
        POAmended = 123,
        POAuthorised = 124,
        POCreated = 125,
        PODelivered = 126,
        POOnHold = 127,
        POReceived = 128,
        POReceivedIntoStock = 129,
        POReqRejected = 130,
        POReqSubmitted = 131,
        POSentToSSC = 132,
        Part_Authorized = 133,
        PartialDelivery = 134,
        PartialItem = 135,
        PartialReceived = 136,
        /// <summary>
        /// Partial_Delivery (137) and PartialDelivery (134) differ only by the underscore and hold
        /// different numbers.
        /// </summary>
        Partial_Delivery = 137,
        PartiallyAccepted = 138,
        PartiallyAdded = 139,
        PartiallyCancelled = 140,
        PartiallyDelivered = 141,
        PartiallyPartReceived = 142,
        PartiallyReceived = 143,
        PartiallyRejected = 144,
        Pending = 145,
        PendingConfirmation = 146,
        PendingDelivery = 147,
        PendingDistribution = 148,
        PendingDynamicsSubmission = 149,
        PendingForLastUpdate = 150,
        PendingInVoyage = 151,
        PendingReceived = 152,
        Pending_Procurement = 153,
        Post = 154,
        PostedInARManager = 155,
        Preview = 156,
        QueryRaised = 157,
        QuotationDecline = 158,
        QuoteReceived = 159,
        Quoted = 160,
        QuotesReceived = 161,
        RFQIssue = 162,
        RFQ_Sent = 163,
        RaiseRequestsToVessels = 164,
        ReQuotationArranged = 165,
        Ready = 166,
        ReadyForDispatch = 167,
        ReadyForShipment = 168,
        Ready_For_Goods_Receipt = 169,
        ReadyforPickup = 170,
        Received = 171,
        ReceivedForInspection = 172,
        ReceivedInPart = 173,
        ReceivedState = 174,
        ReceivingInProgress = 175,
        Release = 176,
        Released = 177,
        RepairsReceived = 178,
        RequestForVessel = 179,
        Requested = 180,
        RequestedQuote = 181,
        RequisitionToCOConfirmation = 182,
        Resupply_Advice_Sent = 183,
        ReturnedBack = 184,
        Revert = 185,
        Revised = 186,
        SPLIT = 187,
        /// <summary>
        /// SW repeats the attribute of StoredAtWarehouse and takes its number 18, leaving 188
        /// unused. As with DW, turning 18 back into a name may give either StoredAtWarehouse or SW.
        /// </summary>
        [EnumValueData(Name = "Stored at Warehouse", KeyValue = "SW")]
        SW = StoredAtWarehouse,
        ScheduledForDelivery = 189,
        SendEnquiry = 190,
        SendToSupplier = 191,
        Sent = 192,
        SentToAccounting = 193,
        SentToSupplier = 194,
        Shipping = 195,
        StockUpdated = 196,
        Submitted = 197,
        SupApproved = 198,
        SupPendingAppr = 199,
        SupRequestsAdditionalInfo = 200,
        SupplierBounced = 201,
        Suspended = 202,
        Temporary = 203,
        TendersReceived = 204,
        Unapproved = 205,
        UnderProcessing = 206,
        UnderReview = 207,
        UrgentPurchaseOrder = 208,
        V1Complete = 209,
        V4Accepted = 210,
        V4PartiallyAccepted = 211,
        WF = 212,
        WarehouseOrderDispatched = 213,
        WarrantyClaimed = 214,
        /// <summary>
        /// Unknown holds the highest number, 215, and is distinct from Default at 26, which carries
        /// the NULL key.
        /// </summary>
        Unknown = 215,
    }
}

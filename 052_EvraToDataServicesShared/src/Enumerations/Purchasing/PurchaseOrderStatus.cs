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
        [EnumValueData(Name = "Delivery to Warehouse", KeyValue = "DW")]
        DeliveryToWarehouse = 2,
        [EnumValueData(Name = "Enquiry Outstanding", KeyValue = "EO")]
        EnquiryOutstanding = 3,
        [EnumValueData(Name = "Enquiry in progress", KeyValue = "EP")]
        EnquiryInProgress = 4,
        [EnumValueData(Name = "Freight Order", KeyValue = "FO")]
        FreightOrder = 5,
        [EnumValueData(Name = "Not Received", KeyValue = "NR")]
        NotReceived = 6,
        /// <summary>
        /// This key is a single letter while every other status key here is two letters, so code
        /// that assumes a fixed key length must allow for it.
        /// </summary>
        [EnumValueData(Name = "Order Issued", KeyValue = "O")]
        OrderIssued = 7,
        [EnumValueData(Name = "On Hold", KeyValue = "OH")]
        OnHold = 8,
        [EnumValueData(Name = "Order Ready Ex-Works", KeyValue = "OX")]
        OrderReadyEx_Works = 9,
        [EnumValueData(Name = "Part Order Received by Vessel", KeyValue = "PD")]
        PartOrderReceivedByVessel = 10,
        [EnumValueData(Name = "Pro-Forma Invoice Received", KeyValue = "PF")]
        ProFormaInvoiceReceived = 11,
        [EnumValueData(Name = "Draft of Requisition", KeyValue = "PL")]
        DraftOfRequisition = 12,
        [EnumValueData(Name = "Received by Agent", KeyValue = "RA")]
        ReceivedByAgent = 13,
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
        Default = 26
    }
}

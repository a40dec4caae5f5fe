/*
 * Maps the same twelve memo kinds as EntityOrderMemoType to display names and GLAS keys, and adds
 * eight members without attributes. Implicit numbering runs from ForInformationOnly at 0 to
 * ClientAuthorisationRejected at 11, each one below its key's trailing number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Names and keys mirror EntityOrderMemoType exactly, so a change to one needs the same change
    /// to the other to stay consistent.
    /// </summary>
    public enum OrderMemoType
    {
        [EnumValueData(Name = "For information Only", KeyValue = "GLAS00000001")]
        ForInformationOnly,
        [EnumValueData(Name = "Reply Requested", KeyValue = "GLAS00000002")]
        ReplyRequested,
        [EnumValueData(Name = "Delivery Information", KeyValue = "GLAS00000003")]
        DeliveryInformation,
        [EnumValueData(Name = "Vessel Delivery Information", KeyValue = "GLAS00000004")]
        VesselDeliveryInformation,
        [EnumValueData(Name = "Authorisation Required", KeyValue = "GLAS00000005")]
        AuthorisationRequired,
        [EnumValueData(Name = "Replied", KeyValue = "GLAS00000006")]
        Replied,
        [EnumValueData(Name = "Invoice Dispute", KeyValue = "GLAS00000007")]
        InvoiceDispute,
        [EnumValueData(Name = "Invoice Authorisation", KeyValue = "GLAS00000008")]
        InvoiceAuthorisation,
        [EnumValueData(Name = "Technical Information", KeyValue = "GLAS00000009")]
        TechnicalInformation,
        [EnumValueData(Name = "Receipt of Order", KeyValue = "GLAS00000010")]
        ReceiptOfOrder,
        [EnumValueData(Name = "Urgent Order", KeyValue = "GLAS00000011")]
        UrgentOrder,
        [EnumValueData(Name = "Client Authorisation Rejected", KeyValue = "GLAS00000012")]
        ClientAuthorisationRejected,
        /// <summary>
        /// The extra members run explicitly from 12 to 19 and carry no EnumValueData. Value 12 is
        /// ACC here but EntityPurchasingModuleMemo in EntityOrderMemoType, so converting between
        /// the two enums by integer holds only for 0 to 11.
        /// </summary>
        ACC = 12,
        InfoOnly = 13,
        Memo = 14,
        PurchaseOrderRequestAuthorisation = 15,
        Purchasing = 16,
        REP = 17,
        RQSN = 18,
        System = 19,
    }
}

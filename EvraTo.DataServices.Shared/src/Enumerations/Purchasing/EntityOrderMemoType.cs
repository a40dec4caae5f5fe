/*
 * Maps twelve memo kinds to display names and stored keys through EnumValueData, and adds two more
 * members that carry no attribute. Members without an explicit value count up from zero, so
 * ForInformationOnly is 0 with key GLAS00000001 and ClientAuthorisationRejected is 11 with key
 * GLAS00000012. Throughout, the integer is one less than the key's trailing number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Keys here match OrderMemoType one for one, GLAS00000001 to GLAS00000012, and the same keys
    /// also occur in CompanyComplianceType and EntityPurchaseOrderStage. A key means something only
    /// together with its enum.
    /// </summary>
    public enum EntityOrderMemoType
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
        /// These two continue the count at 12 and 13 and have no EnumValueData, so they carry no
        /// display name or key of their own. OrderMemoType uses 12 and 13 for other members, so
        /// only values 0 to 11 line up between the two enums.
        /// </summary>
        EntityPurchasingModuleMemo = 12,
        Memos = 13,
    }
}

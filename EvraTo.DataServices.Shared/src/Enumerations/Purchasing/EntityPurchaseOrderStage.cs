/*
 * Names five purchase order stages with display names and stored keys, and adds five members
 * without attributes. Implicit numbering gives Requisition 0 up to FreightOrder 4, so each value
 * is one less than its key's trailing number, and the explicit values go on from 5.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Stage keys run from GLAS00000001 to GLAS00000005 in the same order as the members.
    /// </summary>
    public enum EntityPurchaseOrderStage
    {
        [EnumValueData(Name = "Requisition", KeyValue = "GLAS00000001")]
        Requisition,
        [EnumValueData(Name = "Enquiry", KeyValue = "GLAS00000002")]
        Enquiry,
        [EnumValueData(Name = "Authorised Enquiry", KeyValue = "GLAS00000003")]
        AuthorisedEnquiry,
        [EnumValueData(Name = "Purchase Order", KeyValue = "GLAS00000004")]
        PurchaseOrder,
        [EnumValueData(Name = "Freight Order", KeyValue = "GLAS00000005")]
        FreightOrder,
        Authorisation = 5,
        Authorise = 6,
        BalanceOverdue = 7,
        Bidding = 8,
        Draft = 9,
    }
}

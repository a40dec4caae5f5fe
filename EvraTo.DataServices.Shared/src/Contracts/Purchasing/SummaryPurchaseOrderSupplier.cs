/*
 * Holds one supplier's summary on a purchase order as a data contract: references, authorisation
 * and chase dates, and a nested CompanyDetails object. Every property is a [DataMember], so each
 * property name is also its serialized name, and renaming one breaks existing callers.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderSupplier
    {
        [DataMember]
        public string SupplierReference { get; set; }
        [DataMember]
        public DateTime? DateAuthorised { get; set; }
        [DataMember]
        public string AuthorisedBy { get; set; }
        [DataMember]
        public CompanyDetails CompanyDetails { get; set; }
        [DataMember]
        public DateTime? ConfirmationDate { get; set; }
        [DataMember]
        public string PurchaseOrderId { get; set; }
        [DataMember]
        public DateTime? PurchaseOrderChasedDate { get; set; }
        [DataMember]
        public DateTime? InvoiceChasedDate { get; set; }
        [DataMember]
        public string PoSupConfirmationRef { get; set; }
        [DataMember]
        public string PatIdAuthReason { get; set; }
        [DataMember]
        public string OrderAuthReasonDesc { get; set; }
    }
}

/*
 * Holds the keys for finding a duplicate invoice: company, order, reference, supplier and three
 * invoice identifiers. All are optional strings, so the code that handles the request decides
 * which combination the search uses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class DuplicateEntityInvoiceSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string InvoiceComparatorId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string UnMatchedInvoiceId { get; set; }
    }
}

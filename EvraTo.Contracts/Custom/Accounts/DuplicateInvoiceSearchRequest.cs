/*
 * Search criteria for possible duplicate invoices within an accounting company, using the invoice
 * header, comparator id, order number, reference number and supplier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DuplicateInvoiceSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceComparatorId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }
}

/*
 * Request identifying an invoice by company id, invoice number, office id and supplier name for an
 * exception-invoice lookup.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ExceptionInvoiceRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string SupName { get; set; }
    }
}

/*
 * Result of saving an invoice: the document identifier, whether a header row was created, and an
 * optional voucher number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveEntityInvoiceResponse
    {
        [DataMember]
        public string InvoiceDocumentIdentifier { get; set; }
        [DataMember]
        public bool IsCreatedInInvoiceHeader { get; set; }
        [DataMember]
        public int? VoucherNumber { get; set; }
    }
}

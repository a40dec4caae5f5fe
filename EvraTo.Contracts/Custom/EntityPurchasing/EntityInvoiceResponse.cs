/*
 * Returns the outcome of an invoice operation as identifier strings plus three bool flags. Each
 * flag is false unless the sender sets it, so an omitted flag reads the same as a negative one.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceResponse
    {
        [DataMember]
        public bool IsCreatedInInvoiceHeader { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InvoiceDocumentIdentifier { get; set; }
        [DataMember]
        public string InvoiceIdentifier { get; set; }
        [DataMember]
        public bool IsCreatedInUnMatchedTable { get; set; }
        [DataMember]
        public bool IsUnmatchedUpdated { get; set; }
    }
}

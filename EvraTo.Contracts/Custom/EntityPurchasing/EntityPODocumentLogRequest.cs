/*
 * Carries four strings for a purchase order document log entry: company id, document description,
 * invoice number and order number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPODocumentLogRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}

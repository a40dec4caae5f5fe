/*
 * Request carrying a company id, a document description and an invoice voucher id, all strings
 * that stay null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class GetDocumentDataForInvoiceAuditLogRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string InvoiceVoucherId { get; set; }
    }
}

/*
 * Request to produce an invoice document for a company and an invoice, giving the report file name
 * and the watermark text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityInvoiceDocumentRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string ReportFileName { get; set; }
        [DataMember]
        public string Watermark { get; set; }
    }
}

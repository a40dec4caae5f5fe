/*
 * Asks for purchase ledger log document data by company, document description and invoice voucher
 * id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetDocumentDataForPurchaseLedgerLogRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string InvoiceVoucherId { get; set; }
    }
}

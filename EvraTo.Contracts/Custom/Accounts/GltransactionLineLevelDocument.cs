/*
 * Serializable record that ties a cloud document search result to a general ledger transaction id,
 * a line number and text; an unset LineNumber reads as 0.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GltransactionLineLevelDocument
    {
        [DataMember]
        public CloudDocumentSearchResponse CloudDocumentDetail { get; set; }
        [DataMember]
        public string GeneralLedgerTransactionId { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}

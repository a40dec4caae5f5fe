/*
 * One accrual history entry for an accounting company: the accrual date, whether it was committed,
 * who processed it and when, EADID and related cloud document ids held in a single string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityInvoiceAccrualHistoryDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? AccrualDate { get; set; }
        [DataMember]
        public bool IsCommit { get; set; }
        [DataMember]
        public string EADID { get; set; }
        [DataMember]
        public string ProcessedBy { get; set; }
        [DataMember]
        public DateTime? ProcessedOn { get; set; }
        [DataMember]
        public string CloudDocumentIds { get; set; }
    }
}

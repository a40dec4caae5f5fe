/*
 * Summarizes one generated bank file for a pay center: the file name, total amount and number of
 * transactions, plus AbtId, PbfId and a generation time that may be null. PlpIds is a single
 * string rather than a list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BankFileDetail
    {
        [DataMember]
        public string CenterId { get; set; }
        [DataMember]
        public string CenterName { get; set; }
        [DataMember]
        public string BankFileName { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public int NumberOfTransactions { get; set; }
        [DataMember]
        public string PlpIds { get; set; }
        [DataMember]
        public string AbtId { get; set; }
        [DataMember]
        public string PbfId { get; set; }
        [DataMember]
        public DateTime? GeneratedOn { get; set; }
    }
}

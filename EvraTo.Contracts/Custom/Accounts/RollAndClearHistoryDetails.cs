/*
 * Holds one roll and clear history entry: the accounting company, the roll and clear date, the
 * history id, and who processed it and when. Both dates are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RollAndClearHistoryDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? RollAndClearDate { get; set; }
        [DataMember]
        public string RollAndClearHistoryId { get; set; }
        [DataMember]
        public string ProcessedBy { get; set; }
        [DataMember]
        public DateTime? ProcessedOn { get; set; }
    }
}

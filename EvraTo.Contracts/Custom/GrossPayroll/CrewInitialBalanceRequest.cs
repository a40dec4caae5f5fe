/*
 * A request to set a crew member's initial balance for a pay period. It carries the client, PPCId,
 * PPHId and PayId, an optional rollover balance, and per-column amounts in CrewTransactionDetails
 * using the same CrewEarningDeductionColumnDetails items as the summary response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewInitialBalanceRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public decimal? RolloverBalance { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<CrewEarningDeductionColumnDetails> CrewTransactionDetails { get; set; }
    }
}

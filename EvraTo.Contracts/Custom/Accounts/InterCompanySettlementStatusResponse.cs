/*
 * Serializable status row for a settlement request holding its id, settlement and request dates,
 * creator, a commit byte, status text, session id and EttId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InterCompanySettlementStatusResponse
    {
        [DataMember]
        public string SettlementRequestId { get; set; }
        [DataMember]
        public DateTime SettlementDate { get; set; }
        [DataMember]
        public DateTime SettlementRequestDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// IsCommit is a byte rather than a bool, so it can carry values other than 0 and 1.
        /// </summary>
        [DataMember]
        public byte IsCommit { get; set; }
        [DataMember]
        public string SettlementStatus { get; set; }
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string EttId { get; set; }
    }
}

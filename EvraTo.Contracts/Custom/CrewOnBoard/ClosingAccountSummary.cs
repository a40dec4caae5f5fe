/*
 * Summarizes one onboard account at closing with its status, type, currency, ids and completion
 * flag. It also holds the transaction rows listed in SummaryDetails.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class ClosingAccountSummary
    {
        [DataMember]
        public OBAccountStatus? AccountStatus { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string OblIdAccountStatus { get; set; }
        [DataMember]
        public string OblIdApprovalStatus { get; set; }
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        /// <summary>
        /// SummaryDetails reuses the crew account transaction detail contract and is null unless
        /// assigned.
        /// </summary>
        [DataMember]
        public List<OBCrewAccountTransactionDetail> SummaryDetails { get; set; }
    }
}

/*
 * Requests a running balance for an account, chart and CoyId between FromDate and ToDate, with a
 * financial start date; GLLineDateTran is the only nullable member.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RunningBalanceRequest
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// The three non-nullable dates default to DateTime.MinValue when not sent, and no ordering
        /// between them is checked here.
        /// </summary>
        [DataMember]
        public DateTime FinancialStartDate { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime? GLLineDateTran { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}

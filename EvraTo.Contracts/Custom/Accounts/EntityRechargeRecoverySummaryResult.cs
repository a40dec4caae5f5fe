/*
 * Summarises recharge recovery for one recharge company and vessel, with a base-currency total and
 * the number of lines behind it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityRechargeRecoverySummaryResult
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RechargeCompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? DateEntered { get; set; }
        /// <summary>
        /// Non-nullable decimal, so a group with no amounts reports zero, not null.
        /// </summary>
        [DataMember]
        public decimal TotalAmountInBase { get; set; }
        [DataMember]
        public int LineCount { get; set; }
    }
}

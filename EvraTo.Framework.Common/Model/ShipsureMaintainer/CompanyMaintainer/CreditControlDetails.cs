/*
 * Describes a company's credit control settings: limit, hold state and reason, payment and credit
 * days, start date, billing and project values, status and entity. It nests another
 * CreditControlDetails under ApprovedCreditControlDetails, so one instance can carry a second set
 * of values beside its own.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CreditControlDetails
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsCreditControl { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Same type as its owner, so the nesting can go deeper; null ends the chain.
        /// </summary>
        [DataMember]
        public CreditControlDetails ApprovedCreditControlDetails { get; set; }
        [DataMember]
        public decimal? CopCreditLimit { get; set; }
        [DataMember]
        public string CopId { get; set; }
        [DataMember]
        public bool? CopIsOnHold { get; set; }
        [DataMember]
        public int? CopPaymentDays { get; set; }
        [DataMember]
        public DateTime? CopStartDate { get; set; }
        [DataMember]
        public int? CreditDays { get; set; }
        [DataMember]
        public decimal? ExpectedMonthlyBilling { get; set; }
        [DataMember]
        public string PatIdHoldReason { get; set; }
        [DataMember]
        public decimal? ProjectValue { get; set; }
        [DataMember]
        public decimal? YearsInBusiness { get; set; }
        [DataMember]
        public string Entity { get; set; }
        [DataMember]
        public bool IsDirty { get; set; }
    }
}

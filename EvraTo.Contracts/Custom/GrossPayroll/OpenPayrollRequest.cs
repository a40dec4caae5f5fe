/*
 * Carries pay and batch identifiers, currency, frequency, and the period and client date ranges as
 * a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OpenPayrollRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string OpenPayrollBatchId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// ErrorMessage is an ordinary string member, so a message set by either side serializes
        /// along with the other fields.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string PayFrequency { get; set; }
        [DataMember]
        public string PayName { get; set; }
        [DataMember]
        public DateTime? PeriodStartDate { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public DateTime? PeriodEndDate { get; set; }
        [DataMember]
        public DateTime? ClientStartDate { get; set; }
        [DataMember]
        public DateTime? ClientEndDate { get; set; }
        /// <summary>
        /// FrequencyDays is a plain decimal, so an unset value serializes as 0, whereas the four
        /// dates above are nullable and can be null instead.
        /// </summary>
        [DataMember]
        public decimal FrequencyDays { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
    }
}

/*
 * Data contract describing a crew pay period: days payable, the paid-up-to and employment dates,
 * the last closed period, and the status id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PayPeriodDetails
    {
        /// <summary>
        /// DaysPayable is a nullable decimal, so part days such as 15.5 fit.
        /// </summary>
        [DataMember]
        public decimal? DaysPayable { get; set; }
        [DataMember]
        public DateTime? PaidUptoDate { get; set; }
        [DataMember]
        public DateTime? EmploymentStartDate { get; set; }
        [DataMember]
        public DateTime? EmploymentEndDate { get; set; }
        [DataMember]
        public DateTime? LastClosedPeriod { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayPeriodStatusId { get; set; }
        /// <summary>
        /// IsPermanentEmployee is a plain bool, false when omitted.
        /// </summary>
        [DataMember]
        public bool IsPermanentEmployee { get; set; }
    }
}

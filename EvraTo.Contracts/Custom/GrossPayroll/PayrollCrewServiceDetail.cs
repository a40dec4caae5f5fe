/*
 * Describes one crew service period on a vessel with rank, status, start and end dates, onboard
 * days, and active and overdue flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewServiceDetail
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool IsActiveStatus { get; set; }
        /// <summary>
        /// OnboardDays is float?, unlike the decimal day counts in the other payroll contracts
        /// here, so fractional days are held in binary floating point.
        /// </summary>
        [DataMember]
        public float? OnboardDays { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsOverDue { get; set; }
    }
}

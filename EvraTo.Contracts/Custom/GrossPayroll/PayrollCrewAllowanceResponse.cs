/*
 * Describes one crew allowance row for a vessel and rank over a service period, with allowance
 * status, pay scale, day count, and per-day and total cost.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewAllowanceResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        /// <summary>
        /// ServiceStartDate and ServiceEndDate are non-nullable, so a missing date arrives as
        /// DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime ServiceStartDate { get; set; }
        [DataMember]
        public DateTime ServiceEndDate { get; set; }
        [DataMember]
        public string AllowanceStatusId { get; set; }
        [DataMember]
        public string AllowanceStatusDescription { get; set; }
        [DataMember]
        public string AllowanceStatusShortCode { get; set; }
        [DataMember]
        public decimal? Days { get; set; }
        [DataMember]
        public string PayscaleId { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        /// <summary>
        /// AllowanceTotalDayCost is carried as its own value, and this type does not multiply Days
        /// by AllowancePerDayCost, so 10 days at 5.00 gives 50.00 only if the producer sets it.
        /// </summary>
        [DataMember]
        public decimal? AllowancePerDayCost { get; set; }
        [DataMember]
        public decimal? AllowanceTotalDayCost { get; set; }
        [DataMember]
        public bool IsAllowPartDays { get; set; }
    }
}

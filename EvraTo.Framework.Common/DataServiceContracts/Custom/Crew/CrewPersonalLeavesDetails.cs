/*
 * Describes one leave record for a crew member as returned over a data contract. Most numeric and
 * date fields are nullable, so an absent value stays null instead of becoming zero or
 * DateTime.MinValue. BalanceDays and IsCancelled are the exceptions and always serialize a value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewPersonalLeavesDetails
    {
        /// <summary>
        /// Not nullable, so an unset balance serializes as 0 and cannot be told apart from a real
        /// zero balance.
        /// </summary>
        [DataMember]
        public decimal BalanceDays { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public decimal? Days { get; set; }
        [DataMember]
        public DateTime? EffectiveDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? EmploymentStartDate { get; set; }
        /// <summary>
        /// Nullable bool, so null, true and false are three distinct states on the wire.
        /// </summary>
        [DataMember]
        public bool? IsAllowNegative { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public decimal? LeaveRatio { get; set; }
        [DataMember]
        public string LeaveTypeId { get; set; }
        [DataMember]
        public string LeaveTypeName { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string PrlId { get; set; }
        [DataMember]
        public int? ServiceDays { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SubStatusDesc { get; set; }
        [DataMember]
        public string SubStatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

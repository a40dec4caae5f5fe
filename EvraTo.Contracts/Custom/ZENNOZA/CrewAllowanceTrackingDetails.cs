/*
 * Gives one crew member's allowance tracking row as a data contract. It holds payscale day counts
 * and dynamic payscale columns as lists, two PayrollStatus values, day counts, rates, several
 * totals, crew, rank and vessel names, and dates. Both list element types share the member names
 * PCD_ID, PSN_ID and PSNCode, and this row also has a PCD_ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewAllowanceTrackingDetails
    {
        /// <summary>
        /// PayscaleDays and DynamicColumns start null and stay null when a message leaves them out.
        /// </summary>
        [DataMember]
        public List<CrewAllowanceTrackerPayscaleDays> PayscaleDays { get; set; }
        [DataMember]
        public List<CrewAllowanceTrackerPayscaleColumns> DynamicColumns { get; set; }
        /// <summary>
        /// CrewPayrollStatus is nullable, like the PayrollStatus property below. That property has
        /// the same name as its enum type; C# allows this, but inside the class a bare
        /// PayrollStatus can mean either the property or the type.
        /// </summary>
        [DataMember]
        public PayrollStatus? CrewPayrollStatus { get; set; }
        [DataMember]
        public string PCD_ID { get; set; }
        [DataMember]
        public string AllowanceStatusId { get; set; }
        /// <summary>
        /// The amounts and day counts from here on are decimal?. Lifted addition returns null when
        /// either operand is null, so 5m plus a null OverdueDays gives null, and sums need explicit
        /// null handling.
        /// </summary>
        [DataMember]
        public decimal? ActingAllowance { get; set; }
        [DataMember]
        public decimal? ActingDays { get; set; }
        [DataMember]
        public decimal? AllowanceDays { get; set; }
        [DataMember]
        public string AllowanceStatusDescription { get; set; }
        [DataMember]
        public string AllowanceStatusShortCode { get; set; }
        [DataMember]
        public string ClientCurrencyId { get; set; }
        [DataMember]
        public string CrewForename { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleNames { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public decimal? DayRate { get; set; }
        [DataMember]
        public DateTime? FDS { get; set; }
        /// <summary>
        /// IsAllowPartDays and IsLeaver are plain bools that read false when unset, unlike the
        /// nullable IsLeaver on CrewTimesheetTrackerDetails.
        /// </summary>
        [DataMember]
        public bool IsAllowPartDays { get; set; }
        [DataMember]
        public bool IsLeaver { get; set; }
        [DataMember]
        public DateTime? LDS { get; set; }
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public decimal? OverdueDays { get; set; }
        [DataMember]
        public string PTS_ID { get; set; }
        [DataMember]
        public PayrollStatus? PayrollStatus { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Set_ID { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        /// <summary>
        /// Total is a member of its own next to the component totals. Nothing here derives it from
        /// them, so values set separately can disagree.
        /// </summary>
        [DataMember]
        public decimal? Total { get; set; }
        [DataMember]
        public decimal? TotalAdditionalEarnings { get; set; }
        [DataMember]
        public decimal? TotalAllowance { get; set; }
        [DataMember]
        public decimal? TotalContractualEarnings { get; set; }
        [DataMember]
        public decimal? TotalDeductions { get; set; }
        [DataMember]
        public decimal? TotalExpenses { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

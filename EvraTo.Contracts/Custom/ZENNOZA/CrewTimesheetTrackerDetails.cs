/*
 * Gives one crew member's timesheet row as a data contract. It holds a list of payscale details, a
 * payroll status, 31 nullable day values Day1 through Day31, timesheet status, rank, nationality,
 * department, station, sign-on and sign-off dates, and an optional validation error. The day
 * values are separate properties, not an array, so code must reach each one by name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewTimesheetTrackerDetails
    {
        /// <summary>
        /// CrewPayscaleDetail is null until set. Each entry carries its own PtsId next to the PtsId
        /// on this row.
        /// </summary>
        [DataMember]
        public List<CrewTimesheetPayscaleDetail> CrewPayscaleDetail { get; set; }
        /// <summary>
        /// The global:: prefix and full namespace fix this reference to the GrossPayroll
        /// PayrollStatus enum whatever else named PayrollStatus is in scope.
        /// CrewAllowanceTrackingDetails reaches the same enum through the using directive.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? CrewPayrollStatus { get; set; }
        /// <summary>
        /// Each day is a nullable decimal, so a null day differs from a day worth 0, and fractions
        /// such as 0.5 fit. Day number n maps to the member DayN, with no Day0.
        /// </summary>
        [DataMember]
        public decimal? Day1 { get; set; }
        /// <summary>
        /// The members are declared in ordinal name order (Day1, Day10 to Day19, Day2, and so on).
        /// That is also the order DataContractSerializer writes them when no Order is set, so
        /// reordering the source does not change the wire order.
        /// </summary>
        [DataMember]
        public decimal? Day10 { get; set; }
        [DataMember]
        public decimal? Day11 { get; set; }
        [DataMember]
        public decimal? Day12 { get; set; }
        [DataMember]
        public decimal? Day13 { get; set; }
        [DataMember]
        public decimal? Day14 { get; set; }
        [DataMember]
        public decimal? Day15 { get; set; }
        [DataMember]
        public decimal? Day16 { get; set; }
        [DataMember]
        public decimal? Day17 { get; set; }
        [DataMember]
        public decimal? Day18 { get; set; }
        [DataMember]
        public decimal? Day19 { get; set; }
        [DataMember]
        public decimal? Day2 { get; set; }
        [DataMember]
        public decimal? Day20 { get; set; }
        [DataMember]
        public decimal? Day21 { get; set; }
        [DataMember]
        public decimal? Day22 { get; set; }
        [DataMember]
        public decimal? Day23 { get; set; }
        [DataMember]
        public decimal? Day24 { get; set; }
        [DataMember]
        public decimal? Day25 { get; set; }
        [DataMember]
        public decimal? Day26 { get; set; }
        [DataMember]
        public decimal? Day27 { get; set; }
        [DataMember]
        public decimal? Day28 { get; set; }
        [DataMember]
        public decimal? Day29 { get; set; }
        [DataMember]
        public decimal? Day3 { get; set; }
        [DataMember]
        public decimal? Day30 { get; set; }
        [DataMember]
        public decimal? Day31 { get; set; }
        [DataMember]
        public decimal? Day4 { get; set; }
        [DataMember]
        public decimal? Day5 { get; set; }
        [DataMember]
        public decimal? Day6 { get; set; }
        [DataMember]
        public decimal? Day7 { get; set; }
        [DataMember]
        public decimal? Day8 { get; set; }
        [DataMember]
        public decimal? Day9 { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string PtkID { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? ActingDate { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string PtsId { get; set; }
        [DataMember]
        public DateTime? StationArrivedDate { get; set; }
        [DataMember]
        public string TimesheetStatusId { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string TimesheetStatusDescription { get; set; }
        [DataMember]
        public string TimesheetStatusShortCode { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string Station { get; set; }
        /// <summary>
        /// IsCancelled is a plain bool that reads false when unset.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        /// <summary>
        /// CrewTimesheetValidationError is a nullable enum from the GrossPayroll enumerations, so
        /// null means no validation value was set.
        /// </summary>
        [DataMember]
        public TimesheetValidations? CrewTimesheetValidationError { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayName { get; set; }
        /// <summary>
        /// IsLeaver is nullable here, so a leaver status can be unknown, unlike the plain bool on
        /// CrewAllowanceTrackingDetails.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
        /// <summary>
        /// FDS and LDS are nullable dates with the same names and types as on
        /// CrewAllowanceTrackingDetails.
        /// </summary>
        [DataMember]
        public DateTime? FDS { get; set; }
        [DataMember]
        public DateTime? LDS { get; set; }
    }
}

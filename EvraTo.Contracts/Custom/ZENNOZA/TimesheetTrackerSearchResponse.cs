/*
 * Carries one row of a timesheet search result across a data-contract boundary and holds only
 * auto-properties, with no logic. Every property is marked [DataMember] with no Name or Order.
 * DataContractSerializer therefore writes each one under its property name, in alphabetical order,
 * and renaming a property changes the serialized form. Members missing from a payload deserialize
 * to their CLR defaults: null for strings and nullable dates, false for the two bools, and 0 for
 * MissingCrewCount.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class TimesheetTrackerSearchResponse
    {
        [DataMember]
        public string TimesheetStatus { get; set; }
        [DataMember]
        public bool IsAllowPartDays { get; set; }
        [DataMember]
        public string PtkId { get; set; }
        [DataMember]
        public string TimesheetStatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string ClientDescription { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public DateTime? PeriodStartDate { get; set; }
        [DataMember]
        public DateTime? PeriodEndDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PdtId { get; set; }
        [DataMember]
        public string TimesheetStatusShortCode { get; set; }
        [DataMember]
        public DateTime? ExportedOn { get; set; }
        [DataMember]
        public DateTime? ImportedOn { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string TimesheetVersion { get; set; }
        [DataMember]
        public string ExportedBy { get; set; }
        [DataMember]
        public string ImportedBy { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? SendDueDate { get; set; }
        [DataMember]
        public DateTime? ReceiveDueDate { get; set; }
        [DataMember]
        public DateTime? ApproveDueDate { get; set; }
        [DataMember]
        public string TimesheetEttId { get; set; }
        [DataMember]
        public string VesselMasterEmailID { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no status at all, which is different from the enum's
        /// default value 0.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? PayrollStatus { get; set; }
        [DataMember]
        public decimal? TimesheetTemplateVersion { get; set; }
        /// <summary>
        /// Non-nullable, so a row that omits this member reads as false rather than unknown.
        /// </summary>
        [DataMember]
        public bool IsExportedSuccess { get; set; }
        [DataMember]
        public int MissingCrewCount { get; set; }
    }
}

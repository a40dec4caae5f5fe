/*
 * Describes one work order as a data contract: the job behind it, its schedule and counter
 * readings, responsibility and approval settings, and nested lists of intervals, mapped ranks and
 * mapped spares. Most references come as an id paired with a display name and often a short code.
 * No DataMember sets an Order, so DataContractSerializer writes the members alphabetically and
 * reordering the properties does not change the output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMWorkOrder
    {
        /// <summary>
        /// Each entry is an HDMWorkOrderInterval; the list is null unless the sender sets it, since
        /// no initializer creates it.
        /// </summary>
        [DataMember]
        public List<HDMWorkOrderInterval> Intervals { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        /// <summary>
        /// Both dates are nullable, so an order with no completion or no due date sends no value
        /// rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastCompleteDate { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// The Last* readings are nullable ints and the three Is*Counter flags are nullable bools,
        /// so each can be absent independently of the others.
        /// </summary>
        [DataMember]
        public int? LastRevolution { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool? IsEventCounter { get; set; }
        [DataMember]
        public bool? IsRevolutionCounter { get; set; }
        [DataMember]
        public bool? IsRunningHoursCounter { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public int? LastEvent { get; set; }
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        /// <summary>
        /// These four flags are plain bools and read as false when not sent.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool HSEAssessment { get; set; }
        [DataMember]
        public bool RequiredOfficeApproval { get; set; }
        [DataMember]
        public bool RequiredHODApproval { get; set; }
        /// <summary>
        /// Responsible department, responsible rank and approver rank each come as an id plus text,
        /// the ranks also with a short code; this class does not keep id and text in step.
        /// </summary>
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public string NextDueDateIntervalTypeId { get; set; }
        [DataMember]
        public string NextDueDateIntervalType { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        /// <summary>
        /// ReportFormRequired is nullable while ReportFormDataMigrationRequired is not, so only the
        /// first can be sent as unknown.
        /// </summary>
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public bool IsCompletedOnce { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        /// <summary>
        /// Mapped ranks and mapped spares each carry their own IsDeleted flag per entry, and both
        /// lists are null unless set.
        /// </summary>
        [DataMember]
        public List<HDMWorkOrderMappedRanks> MappedRanks { get; set; }
        [DataMember]
        public List<HDMWorkOrderMappedSpares> MappedSpares { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}

/*
 * Gathers one work order's completion and scheduling data in a single serializable object:
 * identifiers, work done and due dates, counter and meter readings, job and interval settings,
 * approval flags, reschedule references, and the OilCondition and ReportReceivedDate values. It
 * also carries four lists of types from the imported namespaces: interval values, module
 * association links, jobs to trigger and work order history CBM values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class FluidAnalysisReportWorkOrder
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        /// <summary>
        /// The three Counter readings and the three Meter readings below are int?, so a missing
        /// reading stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? CounterReading { get; set; }
        [DataMember]
        public int? CounterRevolutionsReading { get; set; }
        [DataMember]
        public int? CounterEventsReading { get; set; }
        [DataMember]
        public string JsaJobId { get; set; }
        [DataMember]
        public int? RunningHoursMeterReading { get; set; }
        [DataMember]
        public int? RevolutionsMeterReading { get; set; }
        [DataMember]
        public int? EventsMeterReading { get; set; }
        /// <summary>
        /// DueDate and DueInterval are non-nullable and always sent; an omitted DueDate arrives as
        /// DateTime.MinValue and DueInterval as 0.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public int DueInterval { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string JobIntervalId { get; set; }
        /// <summary>
        /// The three Has...Counter flags are plain bools defaulting to false, set separately from
        /// whether the matching readings above are null.
        /// </summary>
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        [DataMember]
        public bool HasEventCounter { get; set; }
        [DataMember]
        public bool HasRevolutionCounter { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        /// <summary>
        /// A plain bool sent alongside the string MeterMode and MlaIdMeterMode; nothing in this
        /// type keeps them consistent.
        /// </summary>
        [DataMember]
        public bool IsCalenderBased { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string VesselJobDescription { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Same names and types as the flags on WorkOrderRequiredFlagsResponse, so values can be
        /// copied across by name.
        /// </summary>
        [DataMember]
        public bool OfficeApprovalRequired { get; set; }
        [DataMember]
        public bool HSEAssessmentRequired { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string ReschedulePorId { get; set; }
        [DataMember]
        public string ReschedulePorRequestId { get; set; }
        [DataMember]
        public string CbmTaskType { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string OilCondition { get; set; }
        [DataMember]
        public DateTime? ReportReceivedDate { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string MlaSourceId { get; set; }
        /// <summary>
        /// These lists are null after deserialization when omitted, so readers can't assume an
        /// empty list.
        /// </summary>
        [DataMember]
        public List<TaskIntervalValue> JobIntervalValues { get; set; }
        [DataMember]
        public List<VesModuleAssociationDetail> LinkDetailList { get; set; }
        [DataMember]
        public List<JobsToTrigger> TriggeredJobs { get; set; }
        [DataMember]
        public List<WorkOrderHistoryCBMValue> WorkOrderHistoryCBMValues { get; set; }
    }
}

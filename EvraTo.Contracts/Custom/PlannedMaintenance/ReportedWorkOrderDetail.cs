/*
 * Serializable summary of a reported work order. It covers parts used, symptoms and related jobs,
 * plus ids, job and component names and status. It also holds remarks, before and after
 * conditions, due and work-done dates, CBM task data and approval settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportedWorkOrderDetail
    {
        [DataMember]
        public List<SearchPartResponse> PartsUsed { get; set; }
        [DataMember]
        public List<WorkOrderSymptomDetail> WorkOrderSymptoms { get; set; }
        /// <summary>
        /// Items are typed as object, so their shape is not fixed by this contract. Data-contract
        /// serializers must be told the concrete types to write or read them.
        /// </summary>
        [DataMember]
        public List<object> RelatedJobs { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string RemarkAndFinding { get; set; }
        [DataMember]
        public string BeforeCondition { get; set; }
        [DataMember]
        public string AfterCondition { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public bool IsReportFormMigrationRequired { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string CbmTaskType { get; set; }
        /// <summary>
        /// These approval and assessment flags are plain bools that read false when absent.
        /// ReportWorkOrder holds similar flags as bool?, so mapping from it needs a choice for
        /// null.
        /// </summary>
        [DataMember]
        public bool IsHSEAssessmentRequired { get; set; }
        [DataMember]
        public bool IsApproverRequired { get; set; }
        [DataMember]
        public bool IsOfficeApproverRequired { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
    }
}

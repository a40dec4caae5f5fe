/*
 * Library schedule task contract. It covers the job's identity and type; its interval, class and
 * schedule references; approval and JSA flags; responsible and approver ranks with display names;
 * condition-monitoring fields; and nested lists of spare parts, mapped ranks, round parameters,
 * interval values and CBM parameter values. Each rank and department appears both as an id and as
 * display text. A sender that fills only one of the pair leaves the other null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericScheduleTask
    {
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        [DataMember]
        public bool HSEAssessment { get; set; }
        [DataMember]
        public bool RequiredOfficeApproval { get; set; }
        [DataMember]
        public bool RequiredHODApproval { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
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
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        /// <summary>
        /// Nullable here, but plain bool in GenericJobDetail. Copying across needs a rule for null;
        /// for example, GetValueOrDefault() turns null into false.
        /// </summary>
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        /// <summary>
        /// Uses the JobDescription type from the PlannedMaintenance contracts namespace imported
        /// above.
        /// </summary>
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public string MlaSourceId { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string GrdName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string TtcId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string CBMType { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        /// <summary>
        /// These two flags are plain bools, so a task sent without them reads as needing neither.
        /// </summary>
        [DataMember]
        public bool JsaRequired { get; set; }
        [DataMember]
        public bool JsaPermitRequired { get; set; }
        [DataMember]
        public string MappedJsaId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        /// <summary>
        /// Each nested list is null when omitted. Items carry their own IsDeleted flag, so a list
        /// can hold entries marked deleted.
        /// </summary>
        [DataMember]
        public List<GenericScheduleTaskSparePart> TaskSparePart { get; set; }
        [DataMember]
        public List<GenericScheduleTaskMappedRank> TaskMappedRanks { get; set; }
        [DataMember]
        public List<GenericRoundJobParameter> RoundJobParameters { get; set; }
        [DataMember]
        public List<GenericScheduleTaskIntervalValue> TaskIntervalValue { get; set; }
        /// <summary>
        /// The element type comes from the PlannedMaintenance contracts and has to be serializable
        /// alongside the rest of this graph.
        /// </summary>
        [DataMember]
        public List<CBMTaskParameterValue> CBMTaskParameterValue { get; set; }
    }
}

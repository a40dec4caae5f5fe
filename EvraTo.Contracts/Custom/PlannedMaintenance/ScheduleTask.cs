using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ScheduleTask
    {
        [DataMember]
        public List<TaskIntervalValue> TaskIntervalValues { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool? IsEventCounter { get; set; }
        [DataMember]
        public bool? IsRevolutionCounter { get; set; }
        [DataMember]
        public bool? IsRunningHoursCounter { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public List<TaskSparePart> TaskSparePart { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public List<TaskMappedRanks> TaskMappedRanks { get; set; }
        [DataMember]
        public string StaffTypeId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public bool? GoThroughControlOfWork { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime LastCompleteDate { get; set; }
        [DataMember]
        public int? LastEvent { get; set; }
        [DataMember]
        public int? LastRevolution { get; set; }
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public int? ToleranceToValue { get; set; }
        [DataMember]
        public string ToleranceType { get; set; }
        [DataMember]
        public string ToleranceTypeId { get; set; }
        [DataMember]
        public int? ToleranceValue { get; set; }
        [DataMember]
        public bool ToolsAndJigsRequired { get; set; }
        [DataMember]
        public string PttId { get; set; }
        [DataMember]
        public bool IsCompletedOnce { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        [DataMember]
        public DateTime? FromRangeDueDate { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public List<CBMTaskCondition> CBMTaskConditions { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public ScheduleTaskExtraInfo ExtraInfo { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public List<CBMTaskParameterValue> CBMTaskParameterValue { get; set; }
        [DataMember]
        public List<CBMConditionalTriggerJob> CBMConditionalTriggerJob { get; set; }
        [DataMember]
        public string RoundJobParameters { get; set; }
        [DataMember]
        public string TmrId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string CertificateMappingDetail { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public string NextDueDateIntervalType { get; set; }
        [DataMember]
        public bool CertificationAndTrainingRequired { get; set; }
    }
}

/*
 * Describes one job-to-component mapping for planned maintenance as a serializable data contract.
 * It combines the job's flags, its interval and schedule identifiers, the responsible department
 * and rank, the last completion readings and the list of component ids it applies to. ExtraInfo
 * and TaskIntervalValues are serialized as part of the same object graph, so their types must be
 * serializable too. Nothing here validates or cross-checks the values, so whatever fills the
 * object must keep them consistent.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobComponentMappingDetail
    {
        /// <summary>
        /// The flags are bool?, so each can be true, false or unset; unset is not the same as
        /// false.
        /// </summary>
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public string JobIntervalTypeName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public bool? IsJsaPermit { get; set; }
        [DataMember]
        public bool? IsJsaRequired { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobTypeName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public bool? HSEAssessment { get; set; }
        [DataMember]
        public bool? RequiredOfficeApproval { get; set; }
        [DataMember]
        public bool? RequiredHODApproval { get; set; }
        [DataMember]
        public DateTime? LastCompleteDate { get; set; }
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
        public string CbtId { get; set; }
        [DataMember]
        public ScheduleTaskExtraInfo ExtraInfo { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        /// <summary>
        /// Nullable counters, so null marks a missing reading, which is distinct from a reading of
        /// 0.
        /// </summary>
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public int? LastRevolutions { get; set; }
        [DataMember]
        public int? LastEvents { get; set; }
        /// <summary>
        /// Uses a global::-qualified framework type instead of a using directive. The serializer
        /// treats it like any other member, and the list stays null unless the payload supplies it.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<global::EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue> TaskIntervalValues { get; set; }
        /// <summary>
        /// Holds several component ids in one mapping. DataContractSerializer does not run
        /// constructors, so an absent element leaves this null rather than empty.
        /// </summary>
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
    }
}

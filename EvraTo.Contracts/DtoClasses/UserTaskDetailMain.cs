/*
 * Carries a task record: ids for the task, its parent, owner, vessel, crew and API client, a
 * title, nullable due and delete-after dates, outcome document fields, and int codes for priority,
 * type, outcome and response data. Every property is a [DataMember].
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class UserTaskDetailMain
    {
        /// <summary>
        /// DateTime carries its own Kind, and this class neither sets nor checks it, whatever the
        /// Utc suffix in the name.
        /// </summary>
        [DataMember]
        public DateTime? DueDateUtc { get; set; }
        [DataMember]
        public string ServiceRecordId { get; set; }
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public int TaskPriorityId { get; set; }
        [DataMember]
        public string TaskTitle { get; set; }
        [DataMember]
        public string CrewPoolTeamId { get; set; }
        [DataMember]
        public string APIClientUserId { get; set; }
        [DataMember]
        public string APIClientId { get; set; }
        [DataMember]
        public string AffectedCrewId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public DateTime? DeleteAfterUtc { get; set; }
        [DataMember]
        public string OutcomeDocumentGroupTypeId { get; set; }
        [DataMember]
        public string OutcomeDocumentName { get; set; }
        [DataMember]
        public string OutcomeDocumentTypeId { get; set; }
        [DataMember]
        public string ParentTaskId { get; set; }
        [DataMember]
        public int? ResponseDataTypeId { get; set; }
        [DataMember]
        public string TaskOwnerId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The plain bool and int members read false or 0 when a payload omits them, unlike the
        /// nullable ResponseDataTypeId.
        /// </summary>
        [DataMember]
        public bool IsAssignSeaferer { get; set; }
        [DataMember]
        public int OutcomeType { get; set; }
        [DataMember]
        public bool TaskCanBeMarkedAsCompleteByUser { get; set; }
        [DataMember]
        public int TaskTypeId { get; set; }
    }
}

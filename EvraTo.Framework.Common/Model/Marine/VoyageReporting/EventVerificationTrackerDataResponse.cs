/*
 * One step of an event verification tracker: step lookup id, name, colour and nullable sort index,
 * flags for step completion and for office approval not being required, and who logged the step,
 * when, with which remarks and audit event type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class EventVerificationTrackerDataResponse
    {
        [DataMember]
        public string AuditLogEventTypeId { get; set; }
        [DataMember]
        public string CreatedByUser { get; set; }
        [DataMember]
        public string CreatedByUserId { get; set; }
        [DataMember]
        public string CreatedByUserRoleId { get; set; }
        [DataMember]
        public string CreatedByUserRoleName { get; set; }
        [DataMember]
        public bool IsCurrentStepCompleted { get; set; }
        [DataMember]
        public DateTime? LogDateTime { get; set; }
        [DataMember]
        public bool OfficeApprovalNotRequired { get; set; }
        [DataMember]
        public string PlkIdTrackerStep { get; set; }
        [DataMember]
        public string PolId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Nullable, so a step can arrive without a sort position. LINQ OrderBy on an int? key
        /// places null entries before all numbered ones.
        /// </summary>
        [DataMember]
        public int? SortIndex { get; set; }
        [DataMember]
        public string TrackerStepColor { get; set; }
        [DataMember]
        public string TrackerStepName { get; set; }
    }
}

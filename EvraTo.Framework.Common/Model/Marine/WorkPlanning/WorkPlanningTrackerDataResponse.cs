/*
 * Carries one row of a work-planning tracker in a data contract: the status and audit-log fields
 * of a step, plus flags for its state. Only members marked [DataMember] are serialized, and each
 * goes out under its property name, so renaming a property changes the wire name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningTrackerDataResponse
    {
        [DataMember]
        public string AuditLogComment { get; set; }
        [DataMember]
        public string AuditLogEventId { get; set; }
        [DataMember]
        public string AuditLogNewId { get; set; }
        [DataMember]
        public string AuditLogStatusId { get; set; }
        [DataMember]
        public string CreatedByUser { get; set; }
        [DataMember]
        public string CreatedByUserRoleName { get; set; }
        [DataMember]
        public string CurrentStatusId { get; set; }
        [DataMember]
        public bool IsApproverStep { get; set; }
        [DataMember]
        public bool IsCurrentStepCompleted { get; set; }
        [DataMember]
        public bool IsCurrentStepInProgress { get; set; }
        /// <summary>
        /// This is nullable, so a row without a log time carries null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LogDateTime { get; set; }
        [DataMember]
        public string PalId { get; set; }
        [DataMember]
        public string TrackerStepName { get; set; }
    }
}

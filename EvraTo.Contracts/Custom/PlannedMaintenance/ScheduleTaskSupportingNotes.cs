/*
 * A note attached to a schedule task, holding its text, author, creation date, vessel and job, and
 * a deleted flag. It has the same eight members, each with the same type, as
 * RoundsScheduleTaskRequest.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ScheduleTaskSupportingNotes
    {
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string NoteText { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JobId { get; set; }
    }
}

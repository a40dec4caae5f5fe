/*
 * One work order in a planned-for list, with its last completed, original and requested due dates
 * and an int PwoPlannedForCount. RoundWOPlannedForResponse holds these in ScheduleTasks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundWOPlannedForDetail
    {
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public int PwoPlannedForCount { get; set; }
    }
}

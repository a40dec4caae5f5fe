/*
 * Serializable grid of nine task counts: active, due and overdue, each for the assigned, my-cell
 * and owner scopes. Every count is an int, so one the sender omits deserializes as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOTasksSummary
    {
        [DataMember]
        public int AssignedActiveTasks { get; set; }
        [DataMember]
        public int AssignedDueTasks { get; set; }
        [DataMember]
        public int AssignedOverdueTasks { get; set; }
        [DataMember]
        public int MyCellActiveTasks { get; set; }
        [DataMember]
        public int MyCellDueTasks { get; set; }
        [DataMember]
        public int MyCellOverdueTasks { get; set; }
        [DataMember]
        public int OwnerActiveTasks { get; set; }
        [DataMember]
        public int OwnerDueTasks { get; set; }
        [DataMember]
        public int OwnerOverdueTasks { get; set; }
    }
}

/*
 * Carries one planning cell's summary from an optimiser run as a serializable data contract. It
 * holds the cell id and description, a vessel count, a user id and display name, and counts of
 * solved and unsolved berths.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserRunPlanningCellDetail
    {
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        [DataMember]
        public int VesselCount { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        /// <summary>
        /// The berth counts are plain ints, so a value the sender omits deserializes as 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int SolvedBerth { get; set; }
        [DataMember]
        public int UnsolvedBerth { get; set; }
    }
}

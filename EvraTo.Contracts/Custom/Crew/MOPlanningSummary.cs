/*
 * Serializable bundle of fourteen integer counts for a planning summary, covering vessels, team
 * size, crew in cell, on board and on shore, and proposed, approved, accepted, awaiting and
 * released crew. Every count is a non-nullable int, so a sender that omits one yields 0 on the
 * receiving side.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOPlanningSummary
    {
        [DataMember]
        public int AcceptedCount { get; set; }
        [DataMember]
        public int AwaitingAcceptanceCount { get; set; }
        [DataMember]
        public int CrewInCellCount { get; set; }
        [DataMember]
        public int CrewOnBoardCount { get; set; }
        [DataMember]
        public int CrewOnShoreCount { get; set; }
        /// <summary>
        /// Nothing in this type checks that the NAN counts add up to TotalNANCount.
        /// </summary>
        [DataMember]
        public int DueToExpiredNANAwaitingCount { get; set; }
        [DataMember]
        public int ExpiredNANAwaitingCount { get; set; }
        [DataMember]
        public int NANAwaitingCount { get; set; }
        [DataMember]
        public int ProposedCrewCount { get; set; }
        [DataMember]
        public int ReleaseCrewCount { get; set; }
        [DataMember]
        public int TeamSizeCount { get; set; }
        [DataMember]
        public int TotalNANCount { get; set; }
        [DataMember]
        public int VesselCount { get; set; }
        [DataMember]
        public int ApprovedCrewCount { get; set; }
    }
}

/*
 * Serializable summary for one planning cell: its id, name, office and manager names, plus counts
 * of vessels, solved berths, slots, relievers, recruitments and pending actions.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewOptimiserResultPlanningCellSummary
    {
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string ManagerName { get; set; }
        /// <summary>
        /// Counts are plain ints with no relation enforced between them, and each reads 0 when
        /// absent.
        /// </summary>
        [DataMember]
        public int VesselCount { get; set; }
        [DataMember]
        public int SolvedBerthCount { get; set; }
        [DataMember]
        public int SlotCount { get; set; }
        [DataMember]
        public int RelieverCount { get; set; }
        [DataMember]
        public int RecruitmentCount { get; set; }
        [DataMember]
        public int ActionPendingCount { get; set; }
    }
}

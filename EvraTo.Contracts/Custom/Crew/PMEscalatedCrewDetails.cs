/*
 * Holds display details for an escalated crew member: cell, name and id, pool and its manager,
 * planning horizon level, rank and vessel. Every member is a string and a [DataMember], so all
 * values, the horizon level included, cross the wire as text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PMEscalatedCrewDetails
    {
        [DataMember]
        public string CMPCellDescription { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolManager { get; set; }
        [DataMember]
        public string PlanningHorizonLevel { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

/*
 * Data contract for one crew member picked out by a NOK check. It holds names, personal company
 * number, rank, current status and vessel, plus flags for which NOK condition applies and whether
 * the crew record is locked.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOMissingNOKCrewDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string SurName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CrewCurrentStatusId { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool HasNOKButNoPrimaryNOK { get; set; }
        [DataMember]
        public bool HasNoNOK { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}

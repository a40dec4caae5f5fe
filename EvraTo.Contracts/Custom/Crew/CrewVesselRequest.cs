/*
 * Carries the options of a crew vessel request as a data contract: a vessel name, a mobilisation
 * cell site id and a set of bool switches.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewVesselRequest
    {
        /// <summary>
        /// Each bool defaults to false; this type does not say how they combine.
        /// </summary>
        [DataMember]
        public bool IsAllVessels { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsMobilisationCell { get; set; }
        [DataMember]
        public bool IsPlanningCell { get; set; }
        [DataMember]
        public bool IsCmpCell { get; set; }
        [DataMember]
        public bool IsHOBGroups { get; set; }
        [DataMember]
        public bool IsPlanningFleet { get; set; }
        [DataMember]
        public string MobilisationCellSiteId { get; set; }
    }
}

/*
 * Carries a crew pool's id, description, enumerated type and default-cell flag as a serializable
 * data contract; nothing here checks or computes, so callers set and read the four properties
 * directly.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolDetails
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        /// <summary>
        /// Typed as the shared CrewPoolType enumeration, unlike the plain int used for the same
        /// idea in CrewPoolSummary.
        /// </summary>
        [DataMember]
        public CrewPoolType CrewPoolType { get; set; }
        [DataMember]
        public bool IsDefaultCell { get; set; }
    }
}

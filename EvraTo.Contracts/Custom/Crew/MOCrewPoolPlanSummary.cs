/*
 * Pairs a crew pool description with a count, which is 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOCrewPoolPlanSummary
    {
        [DataMember]
        public int CrewPoolCount { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
    }
}

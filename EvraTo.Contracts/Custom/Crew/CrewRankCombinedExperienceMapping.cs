/*
 * Data contract pairing a rank id with a flag for whether its mapping is deleted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewRankCombinedExperienceMapping
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public bool IsCombinedExpRankMapDeleted { get; set; }
    }
}

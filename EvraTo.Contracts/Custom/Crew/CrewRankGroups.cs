/*
 * Data contract describing one rank group; all four properties are serialized data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewRankGroups
    {
        [DataMember]
        public string RankGroupId { get; set; }
        [DataMember]
        public string RankGroupDescription { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Set apart from IsActive; the two flags travel independently.
        /// </summary>
        [DataMember]
        public bool IsSystemGroup { get; set; }
    }
}

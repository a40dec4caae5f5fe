/*
 * Holds three integer counts as a data contract; each defaults to zero when not set, never null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewSignOnOffCount
    {
        [DataMember]
        public int SignOnCount { get; set; }
        [DataMember]
        public int SignOffCount { get; set; }
        [DataMember]
        public int PlannedCount { get; set; }
    }
}

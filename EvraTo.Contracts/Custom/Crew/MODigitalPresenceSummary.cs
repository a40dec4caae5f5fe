/*
 * Holds two counts, mobile crew and total crew, each 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MODigitalPresenceSummary
    {
        [DataMember]
        public int MobileCrewCount { get; set; }
        [DataMember]
        public int TotalCrewCount { get; set; }
    }
}

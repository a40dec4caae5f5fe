/*
 * Serializable request naming one crew id and an IsSLTAllotment switch that is false by default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAllotmentPreviewRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool IsSLTAllotment { get; set; }
    }
}

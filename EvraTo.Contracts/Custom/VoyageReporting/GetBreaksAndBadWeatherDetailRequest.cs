/*
 * Asks for the break and weather detail of one sea passage by SpaId. Both alert flags are
 * non-nullable and default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class GetBreaksAndBadWeatherDetailRequest
    {
        [DataMember]
        public bool IsBreakAlert { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public bool IsWeatherAlert { get; set; }
    }
}

/*
 * Asks for one performance point of a vessel's EUMRV record, with PerformancePoint passed as a
 * plain string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvPerformanceDetailRequest
    {
        [DataMember]
        public string EvhId { get; set; }
        [DataMember]
        public string PerformancePoint { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

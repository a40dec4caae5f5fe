/*
 * Asks for failure event detail for a vessel, optionally narrowed by a nullable discharge code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class FailureEventDetailRequest
    {
        [DataMember]
        public int? DischargeCode { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

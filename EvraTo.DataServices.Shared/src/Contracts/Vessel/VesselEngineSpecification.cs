/*
 * Data contract describing one engine's maker, type and power; EnginePowerUnit names the unit for
 * EnginePower, which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselEngineSpecification
    {
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string EngineType { get; set; }
        [DataMember]
        public int? EnginePower { get; set; }
        [DataMember]
        public string EnginePowerUnit { get; set; }
    }
}

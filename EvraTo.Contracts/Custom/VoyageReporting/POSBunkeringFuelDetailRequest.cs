/*
 * Request contract carrying a VesselBunkerOilType plus the vessel, PbnId, lube oil grade and fuel
 * type ids as strings. The enum is not nullable, so an unset request still sends the enum's
 * default value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class POSBunkeringFuelDetailRequest
    {
        [DataMember]
        public VesselBunkerOilType BunkerOilType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PbnId { get; set; }
        [DataMember]
        public string LubeOilGradeTypeId { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
    }
}

/*
 * Gives an equipment count and a mass, both non-nullable, so an empty result reads as 0 and 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselEquipmentContainingODSDetail
    {
        [DataMember]
        public int EquipmentCount { get; set; }
        [DataMember]
        public decimal Mass { get; set; }
    }
}

/*
 * Identifies the vessel and the component whose ODS equipment detail is being asked for.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EquipmentContainingODSDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
    }
}

/*
 * Describes one vessel tank's cargo as a data contract with no base type. Its float and int
 * members are non-nullable, so an omitted value deserializes as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Interface.Vessel
{
    [DataContract]
    public class VesselTankCargoEntity
    {
        [DataMember]
        public string ThtId { get; set; }
        [DataMember]
        public string VtaCompart { get; set; }
        [DataMember]
        public string VtaRemark { get; set; }
        [DataMember]
        public float VtaSg { get; set; }
        [DataMember]
        public int VtaSlop { get; set; }
        [DataMember]
        public float VtaVolume { get; set; }
        [DataMember]
        public float VtaWeight { get; set; }
    }
}

/*
 * Describes one vessel cargo hold as a plain data contract; despite the Entity suffix, it has no
 * ORM base. Its numeric members are non-nullable float and int, so omitted values arrive as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Interface.Vessel
{
    [DataContract]
    public class VesselCargoHoldEntity
    {
        [DataMember]
        public float VchBale { get; set; }
        [DataMember]
        public string VchCompart { get; set; }
        [DataMember]
        public int VchContain40 { get; set; }
        [DataMember]
        public float VchGrain { get; set; }
        [DataMember]
        public string VchId { get; set; }
        [DataMember]
        public string VchRemarks { get; set; }
        [DataMember]
        public int VchUwtf { get; set; }
        [DataMember]
        public float VchVolume { get; set; }
    }
}

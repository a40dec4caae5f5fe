/*
 * Links a CargoType name and CgtId to a VgtId, with an IsDeleted flag that deserializes as false
 * when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PosCargoTypeDetail
    {
        [DataMember]
        public string CargoType { get; set; }
        [DataMember]
        public string CgtId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VgtId { get; set; }
    }
}

/*
 * Carries four string ids, VaiId, TimId, CategoryId and TypeId, as a serialized data contract; any
 * of them may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PTOMVesselInventoryEquipmentMain
    {
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public string TimId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}

/*
 * Activity type entry: an id, a type, a description, a Param1 string, and an EquipmentMandatory
 * flag that is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PosActivityType
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public bool EquipmentMandatory { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Param1 { get; set; }
    }
}

/*
 * Links an inventory item, by VivId, to one component it is fitted on, with the component's name,
 * position, type, maker, class code, system area and number fitted. VesselInventory carries a list
 * of these as MappedComponents, and Deleted is a non-nullable flag, so an entry sent without it
 * reads as not deleted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventoryEquip
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
    }
}

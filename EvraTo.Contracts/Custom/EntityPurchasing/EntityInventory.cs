/*
 * Describes an inventory part with its identifiers, maker reference, drawing position, comments
 * and unit, plus a nested object for the component it is mapped to, which can be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInventory
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EntityInventoryName { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public EntityPurchInventoryEquip MappedComponent { get; set; }
    }
}

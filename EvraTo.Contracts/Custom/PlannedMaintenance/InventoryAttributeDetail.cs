/*
 * Describes one attribute set on a vessel inventory item: the attribute's id and name, its value
 * as text, an optional unit and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryAttributeDetail
    {
        [DataMember]
        public string PiaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string AttributeValue { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        [DataMember]
        public string UnitName { get; set; }
        /// <summary>
        /// DataType is a plain int whose codes are not defined here, and AttributeValue stays a
        /// string whatever DataType holds.
        /// </summary>
        [DataMember]
        public int DataType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

/*
 * Equipment facts attached to an entity order line: component name and notes, maker id and name,
 * type, designer, serial number, a critical flag and a warranty end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderLineEquipmentDetail
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string ComponentNotes { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// Serialized under its property name, so a rename changes the wire name; null when no
        /// warranty end date is set.
        /// </summary>
        [DataMember]
        public DateTime? WarrentyEndDate { get; set; }
    }
}

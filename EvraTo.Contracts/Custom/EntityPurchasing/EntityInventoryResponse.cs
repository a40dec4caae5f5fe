/*
 * Returns one inventory match with its identifier, part name, maker reference, drawing position
 * and unit, all as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInventoryResponse
    {
        [DataMember]
        public string EntPurchInventoryId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MeasurUnit { get; set; }
    }
}

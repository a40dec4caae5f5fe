/*
 * Describes one spare part found by a part search, including its component, references, unit,
 * criticality and price.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPartSearchResponse
    {
        /// <summary>
        /// The component travels as a nested object next to the flat ComponentId string. The two
        /// members are separate, and either may be null on its own.
        /// </summary>
        [DataMember]
        public EntityOrderLineEquipmentDetail Component { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, so a result can leave criticality unset instead of false.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
    }
}

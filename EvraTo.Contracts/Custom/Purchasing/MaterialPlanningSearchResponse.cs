/*
 * Returns one inventory item from a material planning search with its maker, component, stock and
 * planning quantities, as a data contract. Quantity fields that may be unknown are int?, while
 * RequierdQuantity and PendingOrderQuantity are plain ints that default to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class MaterialPlanningSearchResponse
    {
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// The property name, spelled as it stands, is also the serialized member name, so renaming
        /// it changes what every client sends and reads.
        /// </summary>
        [DataMember]
        public int RequierdQuantity { get; set; }
        [DataMember]
        public int PendingOrderQuantity { get; set; }
        [DataMember]
        public int? TechnicalMin { get; set; }
        [DataMember]
        public int? OperationalMin { get; set; }
        [DataMember]
        public int? LeadTime { get; set; }
        [DataMember]
        public int? TotalAllocatedQuantity { get; set; }
    }
}

/*
 * Records one inventory item's stock at a storage location: quantity, location name, hierarchy and
 * condition, with adjustment, project and comment references. VesselInventory lists these as
 * VesselInventoryLocationDetails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventoryLocation
    {
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string LocationCondition { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string AdjustComment { get; set; }
        /// <summary>
        /// AdjustROB and AdjustComment sit beside Quantity as separate nullable values; this class
        /// does not apply the adjustment to Quantity.
        /// </summary>
        [DataMember]
        public int? AdjustROB { get; set; }
        [DataMember]
        public string MlaIdComment { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable deletion flags of the other inventory contracts,
        /// so a missing flag stays null.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string PrjDescription { get; set; }
        [DataMember]
        public string PrjId { get; set; }
        [DataMember]
        public string CommentType { get; set; }
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string LocationHierarchy { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}

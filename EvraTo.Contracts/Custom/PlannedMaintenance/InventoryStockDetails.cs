/*
 * Gives an item's stock at one location, split into new, reconditioned and used quantities, with
 * an id for each kind and the location's name, hierarchy and identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryStockDetails
    {
        /// <summary>
        /// Each quantity is a nullable int, so null means the quantity was not given rather than
        /// zero.
        /// </summary>
        [DataMember]
        public int? NewStockQuantity { get; set; }
        [DataMember]
        public int? ReconditionedQuantity { get; set; }
        [DataMember]
        public int? UsedStockQuantity { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        /// <summary>
        /// The three Pil ids are separate strings, and nothing here ties an id to its quantity or
        /// requires it when that quantity is set.
        /// </summary>
        [DataMember]
        public string PilIdNew { get; set; }
        [DataMember]
        public string PilIdReconditioned { get; set; }
        [DataMember]
        public string PilIdUsedNoValue { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string LocationHierarchy { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}

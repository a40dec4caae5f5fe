/*
 * Stock of one item, by VivId, at one location: an integer quantity, optional condition-based
 * splits, and location name, ids, hierarchy, identifier and descriptions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryLocation
    {
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// Whole number, unlike the decimal Quantity in ConditionBasedStock, so fractional stock
        /// can't be held at this level.
        /// </summary>
        [DataMember]
        public int Quantity { get; set; }
        [DataMember]
        public List<ConditionBasedStock> ConditionBasedStock { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public string PltId { get; set; }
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

/*
 * Summarizes one inventory item by VivId: name, unit description, criticality and stock
 * thresholds. Unlike VesselInventory, its thresholds are non-nullable ints, so a missing value
 * arrives as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventoryDetail
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int MinimumStock { get; set; }
        [DataMember]
        public int OperationalMinimumStock { get; set; }
        [DataMember]
        public int RecommendedRob { get; set; }
        [DataMember]
        public int TechnicalMinimumStock { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
    }
}

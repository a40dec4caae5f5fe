/*
 * Describes one maintenance consumption entry for a spare: completion date, maintenance and
 * equipment names, parts consumed, location, condition, adjustment remarks and the source of the
 * parts used.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareMaintenanceConsumptionHistory
    {
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string MaintenanceName { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        /// <summary>
        /// PartsConsumed is a non-nullable int, so it reads as 0 when unset.
        /// </summary>
        [DataMember]
        public int PartsConsumed { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string AdjustmentRemarks { get; set; }
        [DataMember]
        public string PartsUsedSource { get; set; }
    }
}

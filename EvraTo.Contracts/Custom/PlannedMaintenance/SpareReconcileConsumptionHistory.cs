/*
 * Describes one reconciliation entry for a spare: on-board count before and after, the adjustment,
 * condition, location, date, user, remark and reason, together with maintenance and equipment
 * names, completion date and parts source.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareReconcileConsumptionHistory
    {
        /// <summary>
        /// AdjustROB, ROB and RobAfter are independent int? values, and the type does not compute
        /// any one of them from the others.
        /// </summary>
        [DataMember]
        public int? AdjustROB { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public DateTime? ReconciledDate { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public int? RobAfter { get; set; }
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public string PartsUsedSource { get; set; }
        [DataMember]
        public string MaintenanceName { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}

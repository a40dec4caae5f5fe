/*
 * Serializable set of summary counters, grouped into critical-component, ship, overall, daughter
 * and non-critical work-order figures. The figures are done, due, overdue or planned counts, plus
 * some overdue percentages. Every field is a non-nullable int, so a counter that is not sent reads
 * back as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSHeaderDetail
    {
        [DataMember]
        public int CriticalComponentWODoneCount { get; set; }
        [DataMember]
        public int CriticalComponentWODueCount { get; set; }
        [DataMember]
        public int CriticalComponentWOOverdueCount { get; set; }
        /// <summary>
        /// Stored as a whole number, so any fractional percentage must be rounded or truncated
        /// before it is assigned. The same holds for the other percentage fields.
        /// </summary>
        [DataMember]
        public int CriticalComponentWOOverduePercentage { get; set; }
        [DataMember]
        public int ShipsWorkOrderDoneCount { get; set; }
        [DataMember]
        public int ShipsWorkOrderPlannedCount { get; set; }
        [DataMember]
        public int WorkOrderDoneCount { get; set; }
        [DataMember]
        public int WorkOrderDueCount { get; set; }
        [DataMember]
        public int WorkOrderOverdueCount { get; set; }
        [DataMember]
        public int WorkOrderOverduePercentage { get; set; }
        [DataMember]
        public int DaughterTotalWorkOrderDueCount { get; set; }
        [DataMember]
        public int DaughterTotalWorkOrderOverdueCount { get; set; }
        [DataMember]
        public int DaughterTotalPriorOverDueCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderDueCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderOverdueCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderDoneCount { get; set; }
        [DataMember]
        public int NonCriticalWorkOrderOverduePercentage { get; set; }
    }
}

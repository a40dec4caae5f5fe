/*
 * One work order with its component and interval, carried as a row with a selection flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedWorkOrder
    {
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public int IntervalValue { get; set; }
        /// <summary>
        /// IsSelected travels with the row, so the selection state round-trips together with the
        /// data.
        /// </summary>
        [DataMember]
        public bool IsSelected { get; set; }
    }
}

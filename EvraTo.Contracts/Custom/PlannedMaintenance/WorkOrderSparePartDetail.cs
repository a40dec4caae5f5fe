/*
 * Gathers a spare part's alternative numbers, mapped components, pending orders and inventory
 * details. RequiredInNext30Days is a non-nullable int, while PendingOrderCount may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderSparePartDetail
    {
        [DataMember]
        public List<AlternativePartNumber> AlternativePartNumber { get; set; }
        [DataMember]
        public List<string> MappedComponent { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public int RequiredInNext30Days { get; set; }
        [DataMember]
        public VesselInventoryDetail VesselInventoryDetail { get; set; }
    }
}

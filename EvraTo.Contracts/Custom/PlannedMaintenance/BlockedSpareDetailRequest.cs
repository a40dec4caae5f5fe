/*
 * Asks to block spares for an inventory item on a vessel, carrying the spare lines as
 * WorkOrderRequiredSpareDetail entries together with the source type and the ids PstId and PtrId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class BlockedSpareDetailRequest
    {
        [DataMember]
        public string InventoryId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<WorkOrderRequiredSpareDetail> BlockSpareDetail { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}

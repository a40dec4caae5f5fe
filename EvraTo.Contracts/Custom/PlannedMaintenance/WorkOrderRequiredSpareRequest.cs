/*
 * Names the source, vessel and work order that required spares are asked for; the three ids are
 * unchecked strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderRequiredSpareRequest
    {
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

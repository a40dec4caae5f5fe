/*
 * Request contract naming a vessel, a work order and its history entry. Each string arrives null
 * when the sender leaves it out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeVessel
{
    [DataContract]
    public class OfficeJobDescriptionRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

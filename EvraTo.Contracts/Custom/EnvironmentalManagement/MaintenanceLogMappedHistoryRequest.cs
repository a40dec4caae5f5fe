/*
 * Identifies the vessel, work order history entry and discharge for which mapped maintenance log
 * history is requested.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class MaintenanceLogMappedHistoryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
    }
}

/*
 * Request naming one work order history record by WorkOrderHistoryId, on the vessel given by
 * VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetCertficateWorkOrderHistoryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}

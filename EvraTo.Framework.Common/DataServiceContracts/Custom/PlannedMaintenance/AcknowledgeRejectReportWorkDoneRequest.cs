/*
 * Request contract naming a vessel and the list of work order history ids that the acknowledge or
 * reject action applies to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class AcknowledgeRejectReportWorkDoneRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> WorkOrderHistoryIds { get; set; }
    }
}

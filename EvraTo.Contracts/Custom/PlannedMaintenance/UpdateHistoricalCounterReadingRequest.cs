/*
 * Requests an update of a historical counter reading for a vessel, carrying the reading to change
 * as an UpdateHistoricalCounterReadingResponse, identifying ids, a ModuleData string and a list of
 * work order history entries to update.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UpdateHistoricalCounterReadingRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public UpdateHistoricalCounterReadingResponse CounterToUpdate { get; set; }
        [DataMember]
        public string ModuleData { get; set; }
        [DataMember]
        public List<RecentWorkOrderHistoryResponse> WorkOrderHistoryToUpdate { get; set; }
    }
}

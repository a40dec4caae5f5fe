/*
 * Input for a counter history lookup: a runtime record id, a return-all switch and a record count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchCounterHistoryRequest
    {
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        [DataMember]
        public bool IsReturnAllRecords { get; set; }
        [DataMember]
        public int RecordCount { get; set; }
    }
}

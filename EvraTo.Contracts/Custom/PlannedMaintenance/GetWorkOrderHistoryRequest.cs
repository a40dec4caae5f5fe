/*
 * Requests a work order's history, with an optional record count that stays null when it is not
 * given.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetWorkOrderHistoryRequest
    {
        [DataMember]
        public int? NumOfRecordsRequired { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

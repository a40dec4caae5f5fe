/*
 * Identifiers sent with a parts-used request: component, vessel, schedule task, work order history
 * and work order ids, plus an Mla source id and its type id, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportWorkDonePartsUsedRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string MlaSourceId { get; set; }
        [DataMember]
        public string MlaSourceTypeId { get; set; }
    }
}

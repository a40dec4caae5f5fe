/*
 * Identifies the vessel, work order and due-date interval type id for reschedule validation; its
 * members match ValidatePlannedForRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ValidateRescheduleWorkOrderRequest
    {
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

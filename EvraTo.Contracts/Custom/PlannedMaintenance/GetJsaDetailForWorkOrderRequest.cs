/*
 * Requests JSA detail for a work order by three string identifiers. None of the members is marked
 * required, so any of them may arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetJsaDetailForWorkOrderRequest
    {
        [DataMember]
        public string JsaId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}

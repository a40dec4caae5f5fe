/*
 * Names a vessel, a work order and a work order history entry as three string keys.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningDetailForWorkOrderRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}

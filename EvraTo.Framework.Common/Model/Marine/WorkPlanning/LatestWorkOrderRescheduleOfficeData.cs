/*
 * Returns the latest office reschedule state as a reschedule status id, a work order status id and
 * an ErrorMessage.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LatestWorkOrderRescheduleOfficeData
    {
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
    }
}

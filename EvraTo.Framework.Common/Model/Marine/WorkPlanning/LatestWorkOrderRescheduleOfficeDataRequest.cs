/*
 * Requests the latest office reschedule data for a work order, identified by PorId, VesselId and
 * WorkOrderId, with an AccessToken.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LatestWorkOrderRescheduleOfficeDataRequest
    {
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string AccessToken { get; set; }
    }
}

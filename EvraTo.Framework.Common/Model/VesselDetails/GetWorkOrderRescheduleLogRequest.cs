/*
 * Names a work order and a GetActive flag, which deserializes as false unless the sender sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetWorkOrderRescheduleLogRequest
    {
        [DataMember]
        public bool GetActive { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

/*
 * Names a work order and an optional record count; a null NumberOfHistoryRecords means no count
 * was sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetWorkOrderHistoryLogRequest
    {
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public int? NumberOfHistoryRecords { get; set; }
    }
}

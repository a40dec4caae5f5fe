/*
 * Pairs a WorkOrderId with a WorkOrderHistoryId, both plain strings, in one serialized request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetFluidAnalysisHistoricalDataRequest
    {
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}

/*
 * Carries three string IDs, HdwId, VesselId and WorkOrderHistoryId, in one request with no
 * validation of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHDMWorkHistoryDetailsRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}

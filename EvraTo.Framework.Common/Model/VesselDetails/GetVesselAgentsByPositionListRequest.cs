/*
 * Pairs a vessel ID with a VesselPositionId string in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVesselAgentsByPositionListRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselPositionId { get; set; }
    }
}

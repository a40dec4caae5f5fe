/*
 * Pairs a VesselImoNumber with a VesselId, both plain strings, in one serialized request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class CheckVesselImoExistsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
    }
}

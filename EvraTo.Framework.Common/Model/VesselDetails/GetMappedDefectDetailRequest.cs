/*
 * Pairs an OrderId with a VesselId as two plain strings in one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetMappedDefectDetailRequest
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

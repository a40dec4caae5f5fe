/*
 * Serializable latitude and longitude pair, held as single-precision floats and nested inside
 * InsightInfo.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    [DataContract]
    public class InsightLocation
    {
        [DataMember]
        public float latitude { get; set; }
        [DataMember]
        public float longitude { get; set; }
    }
}

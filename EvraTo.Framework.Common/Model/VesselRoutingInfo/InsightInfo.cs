/*
 * Serializable report of a position: nested location and weather, course and speed as floats, and
 * the report date as an unparsed string. No DataMember sets a Name, so the lowercase property
 * names are the contract names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    [DataContract]
    public class InsightInfo
    {
        [DataMember]
        public InsightLocation location { get; set; }
        [DataMember]
        public Weather weather { get; set; }
        [DataMember]
        public float cog { get; set; }
        [DataMember]
        public string dateReported { get; set; }
        [DataMember]
        public float sog { get; set; }
    }
}

using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// A vessel's last reported position from the tracking service: where and when, its course and
    /// speed over ground, and the weather there.
    /// </summary>
    [DataContract]
    public class VesselInsightInfo
    {
        [DataMember]
        public VesselInsightLocation Location { get; set; }
        [DataMember]
        public Weather Weather { get; set; }
        [DataMember]
        public double Cog { get; set; }
        [DataMember]
        public double Sog { get; set; }
        [DataMember]
        public DateTime? DateReported { get; set; }
    }
}

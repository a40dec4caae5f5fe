using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// A sea-passage noon report as the routing service gives it: its date, its position as
    /// "longitude,latitude" and the reported speed.
    /// </summary>
    [DataContract]
    public class NoonReportInfo
    {
        [DataMember]
        public DateTime? spaDate { get; set; }
        [DataMember]
        public string coordinates { get; set; }
        [DataMember]
        public double speed { get; set; }
    }
}

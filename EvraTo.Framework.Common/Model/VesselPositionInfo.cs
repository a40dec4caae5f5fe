using System;
using System.Runtime.Serialization;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The latest reported position of a vessel: where, when, course and speed over ground.
    /// </summary>
    [DataContract]
    public class VesselPositionInfo
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public Location Location { get; set; }
        [DataMember]
        public DateTime LastPositionReported { get; set; }
        [DataMember]
        public double Cog { get; set; }
        [DataMember]
        public double Sog_Reported { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// The latitude and longitude of a tracked vessel's position, in degrees.
    /// </summary>
    [DataContract]
    public class VesselInsightLocation
    {
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// The meta data of a weather forecast.
    /// </summary>
    [DataContract]
    public class Meta
    {
        [DataMember]
        public string nearest_time { get; set; }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// The weather at a reported position: its forecast fields and the forecast's meta data.
    /// </summary>
    [DataContract]
    public class Weather
    {
        [DataMember]
        public List<Object> objects { get; set; }
        [DataMember]
        public Meta meta { get; set; }
    }
}

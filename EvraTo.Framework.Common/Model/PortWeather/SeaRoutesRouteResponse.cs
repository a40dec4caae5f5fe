using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class SeaRoutesRouteResponse
    {
        [DataMember]
        public List<object> features { get; set; }
        [DataMember]
        public string properties { get; set; }
    }
}

/*
 * Top level of the route reply: a features list of SeaRoutesRouteFeatures plus a properties
 * string, named in lowercase because these names are the serialized member names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class SeaRoutesRouteResponse
    {
        [DataMember]
        public List<SeaRoutesRouteFeatures> features { get; set; }
        [DataMember]
        public string properties { get; set; }
    }
}

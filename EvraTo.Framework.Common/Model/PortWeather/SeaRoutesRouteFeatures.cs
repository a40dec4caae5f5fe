/*
 * One route feature made of a geometry of coordinate pairs and a properties string. The lowercase
 * names are the serialized member names, so renaming them changes the wire shape.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class SeaRoutesRouteFeatures
    {
        [DataMember]
        public string properties { get; set; }
        [DataMember]
        public SeaRoutesGeometry geometry { get; set; }
    }
}

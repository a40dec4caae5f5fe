/*
 * Describes one map label by type, description and position. CoordinateXml holds XML as a plain
 * string, so it is escaped when serialized rather than embedded as elements.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class MapLabelResponse
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public string CoordinateXml { get; set; }
    }
}

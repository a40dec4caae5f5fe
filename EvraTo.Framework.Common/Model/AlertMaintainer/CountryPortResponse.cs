/*
 * Holds country fields and port fields in one serializable shape, with IsCountry, IsPort and
 * IsDeleted flags that all default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class CountryPortResponse
    {
        [DataMember]
        public string MmaId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string WorldRegion { get; set; }
        /// <summary>
        /// NumberOfPorts is an int and NoOfPortText is a separate string; nothing here formats one
        /// from the other.
        /// </summary>
        [DataMember]
        public int NumberOfPorts { get; set; }
        [DataMember]
        public bool IsCountry { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool IsPort { get; set; }
        [DataMember]
        public string NoOfPortText { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

/*
 * Holds country fields and port fields side by side in one serialized row, with IsPort and
 * IsCountrySelected as plain flags next to them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class CountryList
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string NoOfPortText { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// HasPortAlert and HasCountryAlert are nullable, so a row can say yes, no or nothing,
        /// while IsPort and IsCountrySelected default to false.
        /// </summary>
        [DataMember]
        public bool? HasPortAlert { get; set; }
        [DataMember]
        public bool IsPort { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string WorldRegion { get; set; }
        [DataMember]
        public bool? HasCountryAlert { get; set; }
        [DataMember]
        public bool IsCountrySelected { get; set; }
        /// <summary>
        /// NumberOfPorts is an int and NoOfPortText a separate string; nothing here keeps the two
        /// in step.
        /// </summary>
        [DataMember]
        public int NumberOfPorts { get; set; }
        [DataMember]
        public string Priority { get; set; }
    }
}

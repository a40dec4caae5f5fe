/*
 * Describes one port: its identifier, name, UN location code, country, continent, region and
 * location type. It also carries flags for whether alerts, services, agents and companies are
 * mapped to the port.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class PortDetail
    {
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public bool? PortAlertAdded { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// Static and without DataMember, so it is not part of the serialized contract, and one
        /// value is shared by every PortDetail in the process.
        /// </summary>
        public static string PrtServices { get; set; }
        [DataMember]
        public string WorldRegion { get; set; }
        [DataMember]
        public string UNLocode { get; set; }
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string PlaIdLocationType { get; set; }
        [DataMember]
        public string LocationType { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public bool? PortAgentMapped { get; set; }
        [DataMember]
        public bool? CompanyPortMapped { get; set; }
    }
}

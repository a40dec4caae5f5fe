/*
 * Serializable row describing one vessel: its id and name, and its type, client and office as id
 * and description pairs, plus a crew complement count. Only the count is a value type, so it reads
 * as 0 when absent while strings read as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptResultVesselSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselTypeDesc { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public int CrewComplementCount { get; set; }
    }
}

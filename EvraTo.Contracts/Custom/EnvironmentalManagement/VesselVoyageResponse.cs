/*
 * Returns six strings: the Cht company, vessel, type and voyage code, plus a charterer name and
 * number; any of them may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselVoyageResponse
    {
        [DataMember]
        public string ChtCompany { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtVoyCode { get; set; }
        [DataMember]
        public string ChartererName { get; set; }
        [DataMember]
        public string ChartererNumber { get; set; }
    }
}

/*
 * Pairs a company's id and name with one fleet's id and description. A company with several fleets
 * therefore needs one instance per fleet.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CMPDashboard
{
    [DataContract]
    public class CMPTechnicalOfficeFleetDetail
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
    }
}

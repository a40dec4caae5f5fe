/*
 * Describes one vessel company search result. It carries CompanyCoyId, CompanyId and CoyId as
 * three separate strings, plus the accounts office, an aux code, and the vessel name and id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselCompanySearchResponse
    {
        [DataMember]
        public string VesselCompanyName { get; set; }
        [DataMember]
        public string CompanyCoyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountsOffice { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

/*
 * Carries a vessel company search: a company id, a name, and a quick-search flag that reads as
 * false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselCompanySearchRequest
    {
        [DataMember]
        public string CompanyCoyId { get; set; }
        [DataMember]
        public string VesselCompanyName { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}

/*
 * One row of a company search result, with contact data and location. CompanyTypes is a single
 * string rather than a list, so callers get the types in one text value.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SearchCompanyMasterResponse
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CompanyEmail { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CompanyTelephone { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string CompanyTypes { get; set; }
    }
}

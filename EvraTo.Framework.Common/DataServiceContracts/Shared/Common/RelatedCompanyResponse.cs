/*
 * Describes a company and links it to a parent and to children of the same type, so entries nest
 * to any depth. If a child's ParentCompany and its parent's ChildrenCompanies point at each other,
 * DataContractSerializer needs reference preservation to write that cycle.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class RelatedCompanyResponse
    {
        [DataMember]
        public List<RelatedCompanyResponse> ChildrenCompanies { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public RelatedCompanyResponse ParentCompany { get; set; }
    }
}

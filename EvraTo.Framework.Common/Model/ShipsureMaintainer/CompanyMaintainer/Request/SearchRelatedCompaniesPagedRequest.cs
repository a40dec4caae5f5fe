/*
 * Has the same paging-plus-filter shape as the other paged company searches, but its filter is a
 * RelatedCompanySearchRequest. Both members are references that may be null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SearchRelatedCompaniesPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public RelatedCompanySearchRequest SearchRequest { get; set; }
    }
}

/*
 * Bundles a MultiCompanySearchRequest filter and PagedRequest paging into one data contract, in
 * the same two-member shape as the single-company paged search.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SearchMultiCompaniesPagedRequest
    {
        [DataMember]
        public MultiCompanySearchRequest SearchRequest { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}

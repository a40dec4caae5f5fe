/*
 * Pairs a CompanySearchRequest with a PagedRequest, keeping search criteria and paging separate.
 * Either may be null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class CompanySearchPagedRequest
    {
        [DataMember]
        public CompanySearchRequest Request { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

/*
 * Wraps a CompanySearchRequest filter and a PagedRequest paging block so that one serialized
 * message carries both. Either member may arrive null if the sender omits it.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SearchCompaniesPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public CompanySearchRequest SearchRequest { get; set; }
    }
}

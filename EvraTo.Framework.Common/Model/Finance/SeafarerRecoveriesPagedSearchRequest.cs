/*
 * Pairs PagedRequest paging with a SeafarerRecoveriesSearchRequest filter, so one request both
 * filters and pages the search.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveriesPagedSearchRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SeafarerRecoveriesSearchRequest SearchRequest { get; set; }
    }
}

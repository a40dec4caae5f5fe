/*
 * Pairs PagedRequest paging with a SuspenseJournalRequest filter, the same filter-plus-paging
 * shape as the seafarer recoveries paged search.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerSuspenseJournalPagedSearchRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SuspenseJournalRequest SearchRequest { get; set; }
    }
}

/*
 * Serializable wrapper for one page of results of type T plus paging counts, extending
 * LimitationDetail; only members marked DataMember are serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared
{
    [DataContract]
    public class PagedResponse<T> : Contracts.Common.LimitationDetail
    {
        [DataMember]
        public T Result { get; set; }

        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public int TotalPages { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public int TotalRecords { get; set; }

        [DataMember]
        public int RequestedPageSize { get; set; }
    }
}

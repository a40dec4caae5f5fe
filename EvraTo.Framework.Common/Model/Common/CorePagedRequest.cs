using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Common
{
    /// <summary>
    /// A paged request to the core web API: the page to fetch and the request it pages.
    /// </summary>
    [DataContract]
    public class CorePagedRequest<T>
    {
        public CorePagedRequest()
        {
        }

        public CorePagedRequest(PagedRequest pagedRequest, T requestEntity)
        {
            PagedRequest = pagedRequest;
            RequestEntity = requestEntity;
        }

        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public T RequestEntity { get; set; }
    }
}

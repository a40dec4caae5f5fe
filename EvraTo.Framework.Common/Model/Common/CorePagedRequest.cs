using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvraTo.Framework.Common.Model.Common
{
    /// <summary>
    /// A paged request to the core web API: the page to fetch and the request it pages.
    /// </summary>
    [DataContract]
    public class CorePagedRequest<T>
    {
        /// <summary>
        /// The members of a <see cref="DataServices.Shared.Contracts.PagedRequest"/> that its callers copy in by JSON
        /// (page number, size, count, sorts, filter); they become <see cref="PagedRequest"/>.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> _pageMembers;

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

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (PagedRequest == null && _pageMembers != null && _pageMembers.Count > 0)
            {
                PagedRequest = JObject.FromObject(_pageMembers).ToObject<PagedRequest>();
            }
            _pageMembers = null;
        }
    }
}

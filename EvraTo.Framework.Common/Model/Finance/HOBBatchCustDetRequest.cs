/*
 * Paged request that wraps a batch customer search; the nested search object and the PagedRequest
 * are separate members, and each is null if omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBatchCustDetRequest
    {
        [DataMember]
        public HOBBatchCustDetSearchRequest HOBBatchCustDetSearchRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

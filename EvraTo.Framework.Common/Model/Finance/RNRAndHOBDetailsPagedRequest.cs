/*
 * Paged request scoped by three string ids, CoyId, CustomerCompId and CustomerCoyId, with a shared
 * PagedRequest that is null if omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class RNRAndHOBDetailsPagedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CustomerCompId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

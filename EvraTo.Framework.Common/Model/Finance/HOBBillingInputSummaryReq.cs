/*
 * Paged billing input summary request scoped to a single company id.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputSummaryReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

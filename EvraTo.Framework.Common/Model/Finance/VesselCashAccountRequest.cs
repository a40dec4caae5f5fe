/*
 * Pairs a VesselCashAccountSearchRequest filter with PagedRequest paging, the same
 * filter-plus-paging shape as the other paged search requests.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselCashAccountRequest
    {
        [DataMember]
        public VesselCashAccountSearchRequest VesselCashAccountSearchRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}

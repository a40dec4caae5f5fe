/*
 * Wraps a voucher search together with the shared paged request, so both travel in one serialized
 * body.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class SearchVoucherRequestPaged
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SearchVoucherRequest SearchVoucherRequest { get; set; }
    }
}

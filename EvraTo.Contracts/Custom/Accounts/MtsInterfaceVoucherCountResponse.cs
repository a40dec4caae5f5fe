/*
 * Returns a pending voucher count and an error voucher count as nullable ints, so either one can
 * be absent without reading as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceVoucherCountResponse
    {
        [DataMember]
        public int? PendingVouchersCount { get; set; }
        [DataMember]
        public int? ErrorVouchersCount { get; set; }
    }
}

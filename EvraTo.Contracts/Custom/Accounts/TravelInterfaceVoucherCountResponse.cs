/*
 * Holds three nullable counts of vouchers: pending, in error, and to revalidate. A null count
 * means no value was supplied, which differs from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceVoucherCountResponse
    {
        [DataMember]
        public int? PendingVouchersCount { get; set; }
        [DataMember]
        public int? ErrorVouchersCount { get; set; }
        [DataMember]
        public int? RevalidateVouchersCount { get; set; }
    }
}

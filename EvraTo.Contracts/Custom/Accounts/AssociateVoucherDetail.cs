/*
 * Pairs the JrnType and JrnCategory strings of an associated voucher.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AssociateVoucherDetail
    {
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string JrnCategory { get; set; }
    }
}

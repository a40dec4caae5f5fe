/*
 * Identifies a cash account header by CoyId together with its OahGltVoucher and OahId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CashAccountHeaderReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OahGltVoucher { get; set; }
        [DataMember]
        public string OahId { get; set; }
    }
}

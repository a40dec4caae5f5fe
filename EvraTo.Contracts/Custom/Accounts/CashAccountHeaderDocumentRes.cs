/*
 * Links a cash account header voucher within a CoyId to a document through the EttId and EtxId
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CashAccountHeaderDocumentRes
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string OahGltVoucher { get; set; }
        [DataMember]
        public string EtxId { get; set; }
    }
}

/*
 * Maps an account id and description to a financial statement entry, with an active flag and an
 * FgsId, the same key name that FinPosStmntMappDet carries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FinPosStmntMappAccount
    {
        [DataMember]
        public string FsaId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string FgsId { get; set; }
    }
}

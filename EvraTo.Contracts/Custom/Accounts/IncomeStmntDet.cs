/*
 * Serializable detail line linking an IsaId to an account id and description, with an optional
 * decimal sequence number, a deleted flag and an account-code-line flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class IncomeStmntDet
    {
        [DataMember]
        public string IsaId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        [DataMember]
        public decimal? SeqNo { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsAccountCodeLine { get; set; }
    }
}

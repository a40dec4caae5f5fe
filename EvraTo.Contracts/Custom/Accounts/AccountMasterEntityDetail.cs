using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterEntityDetail
    {
        [DataMember]
        public string AccId { get; set; }
    }
}

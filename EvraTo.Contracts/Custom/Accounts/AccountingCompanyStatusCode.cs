using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    /// <summary>
    /// Status of an accounting company: its code and description.
    /// </summary>
    [DataContract]
    public class AccountingCompanyStatusCode
    {
        [DataMember]
        public string AscId { get; set; }
        [DataMember]
        public string AscDesc { get; set; }
    }
}

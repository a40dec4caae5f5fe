/*
 * Slim row holding only AccountCode, Description and a nullable PostingSummaryType, members that
 * AccountMasterReposonse also carries.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public AccountType? PostingSummaryType { get; set; }
    }
}

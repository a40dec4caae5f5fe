/*
 * Filters for a line-item account search in one accounting company: an account code, a searched
 * description, and the IsFavourite and RestrictControlAccounts flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BasicLineItemSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public bool IsFavourite { get; set; }
        [DataMember]
        public bool RestrictControlAccounts { get; set; }
        [DataMember]
        public string SearchedDescription { get; set; }
    }
}

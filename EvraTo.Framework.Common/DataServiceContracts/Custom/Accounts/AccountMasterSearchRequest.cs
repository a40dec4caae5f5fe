/*
 * Data contract of an account search by code and name, with a flag that marks a quick lookup.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterSearchRequest
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public bool IsQuickLookup { get; set; }
    }
}

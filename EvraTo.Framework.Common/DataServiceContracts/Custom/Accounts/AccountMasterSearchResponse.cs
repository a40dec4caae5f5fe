/*
 * Data contract of one account returned by a search: its code, name, type and CurId, all carried
 * as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterSearchResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string CurId { get; set; }
    }
}

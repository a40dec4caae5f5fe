/*
 * Asks for the descriptions of several account codes under one CoyId; AccountCodes stays null
 * until a caller assigns a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class AccountCodeDescriptionRequest
    {
        [DataMember]
        public List<string> AccountCodes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}

/*
 * Carries a list of FinanceAttributeLookupCode values; the list is null, not empty, when the
 * member is absent from the message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetFinanceAttributeByLookupCodeRequest
    {
        [DataMember]
        public List<FinanceAttributeLookupCode> LookupCodeList { get; set; }
    }
}

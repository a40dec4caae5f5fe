/*
 * Request contract that carries a list of purchasing lookup-code enum values; it may be null or
 * empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetPurchAttributeByLookupCodeRequest
    {
        [DataMember]
        public List<PurchAttributeLookupCode> LookupCodeList { get; set; }
    }
}

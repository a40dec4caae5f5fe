/*
 * Request contract with two string identifiers, CmpCoyId and CmpId, either of which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class GetCompanyHFMAuxDetailsRequest
    {
        [DataMember]
        public string CmpCoyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
    }
}

/*
 * Request carrying a CoyId and a ServiceName, both of which are strings that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class GetEntityServicesByCoyRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
    }
}

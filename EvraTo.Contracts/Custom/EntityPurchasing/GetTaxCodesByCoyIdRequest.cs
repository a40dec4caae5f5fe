/*
 * Request carrying a single CoyId string as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class GetTaxCodesByCoyIdRequest
    {
        [DataMember]
        public string CoyId { get; set; }
    }
}

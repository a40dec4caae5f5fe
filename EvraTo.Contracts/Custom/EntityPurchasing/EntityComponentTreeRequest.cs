/*
 * Requests the component tree of one company, keyed by a single EppId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComponentTreeRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string EppId { get; set; }
    }
}

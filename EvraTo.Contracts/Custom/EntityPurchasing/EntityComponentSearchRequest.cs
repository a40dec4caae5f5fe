/*
 * Holds the search terms for a component lookup within one company: component name, maker
 * reference and part name, all optional strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComponentSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
    }
}

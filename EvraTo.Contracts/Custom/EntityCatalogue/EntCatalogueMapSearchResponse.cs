/*
 * Returns an entity name paired with its CoyId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueMapSearchResponse
    {
        [DataMember]
        public string EntityName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}

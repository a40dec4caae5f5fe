/*
 * Requests catalogue items by catalogue, company and section ids. The CatlogueId spelling is its
 * serialized name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueItemRequest
    {
        [DataMember]
        public string CatlogueId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}

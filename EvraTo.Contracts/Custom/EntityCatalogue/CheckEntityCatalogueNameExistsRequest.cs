/*
 * Sends a catalogue id and a catalogue name together, as strings, for a check on whether the name
 * exists.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class CheckEntityCatalogueNameExistsRequest
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
    }
}

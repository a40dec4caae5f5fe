/*
 * Request pairing a catalogue id with a catalogue name for a check whether that name already
 * exists.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CheckCatalogueNameExistsRequest
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
    }
}

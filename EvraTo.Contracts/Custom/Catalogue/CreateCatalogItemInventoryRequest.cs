/*
 * Bundles the string ids used to create an inventory entry for a catalogue item: the catalogue
 * item, the marketplace product, the vessel, the component, the part type and the item source.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class CreateCatalogItemInventoryRequest
    {
        /// <summary>
        /// No member is marked required, so any of these strings may arrive null.
        /// </summary>
        [DataMember]
        public string CatalogItemId { get; set; }
        [DataMember]
        public string MarketPlaceProductId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdCatalogItemSource { get; set; }
    }
}

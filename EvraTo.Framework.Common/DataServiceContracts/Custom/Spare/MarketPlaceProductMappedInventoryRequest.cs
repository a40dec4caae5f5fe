/*
 * Identifies a marketplace product on one vessel, with VlkIdCatalogSource as a further string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Spare
{
    [DataContract]
    public class MarketPlaceProductMappedInventoryRequest
    {
        [DataMember]
        public string MarketPlaceProductId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
    }
}

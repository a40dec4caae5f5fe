/*
 * Sends a list of ValidateCatalogueResponse items with a component id and vessel id, so catalogue
 * items can be mapped to inventory. The list is null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Catalogue;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Spare
{
    [DataContract]
    public class MapBelvitoCatalogueItemInventoryRequest
    {
        [DataMember]
        public List<ValidateCatalogueResponse> CatalogItem { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

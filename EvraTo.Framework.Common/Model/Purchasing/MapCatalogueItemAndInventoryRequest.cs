/*
 * Request contract that pairs a component and a vessel with a list of catalogue validation
 * results.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Catalogue;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class MapCatalogueItemAndInventoryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// A list of ValidateCatalogueResponse items from the catalogue contracts; it may be null
        /// or empty.
        /// </summary>
        [DataMember]
        public List<ValidateCatalogueResponse> Request { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Selects available catalogues for one VesselId and CatalogueType, with component, system area and
 * top system area ids. All are strings that are null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class AvailableCatalogRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CatalogueType { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
    }
}

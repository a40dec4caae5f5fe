/*
 * Asks for catalogue validation for one vessel. It gives lists of VivIds and CatalogueIds, an int
 * ScanType, and the PtrId, PgrId and SyaId strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class ValidateCatalogueRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// Neither list is initialized here, so a request built without them sends null rather than
        /// an empty list.
        /// </summary>
        [DataMember]
        public List<string> VivIds { get; set; }
        [DataMember]
        public List<string> CatalogueIds { get; set; }
        [DataMember]
        public int ScanType { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SyaId { get; set; }
    }
}

/*
 * One node of a catalogue system-area mapping tree: CsaId with its ParentId and CountOfChildren,
 * plus the system area id, name and PgrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CatalogueSystemAreaMappingDetail
    {
        [DataMember]
        public string CsaId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// Carried as data, not computed here from other nodes.
        /// </summary>
        [DataMember]
        public int CountOfChildren { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
    }
}

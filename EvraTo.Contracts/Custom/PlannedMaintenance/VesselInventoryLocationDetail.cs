/*
 * Describes one node in a tree of storage location groups with its name, PigId, parent id, PltId,
 * deletion flag and count of mapped spares.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventoryLocationDetail
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PigId { get; set; }
        [DataMember]
        public int TotalMappedSpares { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string PigParentId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Children are the same type, written with its fully qualified name, so the tree can nest
        /// to any depth; the list starts null.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.PlannedMaintenance.VesselInventoryLocationDetail> GroupLocationDetails { get; set; }
    }
}

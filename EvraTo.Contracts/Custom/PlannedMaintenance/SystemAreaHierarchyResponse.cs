/*
 * Describes one node of a system area tree: its name and id, its parent id, the id of its top
 * area, a root flag and an integer index.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SystemAreaHierarchyResponse
    {
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public bool IsRoot { get; set; }
        [DataMember]
        public string SystemAreaParentId { get; set; }
    }
}

/*
 * Describes one component found by a hierarchy explorer search: its maker, designer, position,
 * class code, system area and department, with its status flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class HierarchyExplorerSearchResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public bool? IsMarketPlaceActive { get; set; }
        /// <summary>
        /// ParentComponentId holds another component's id and may be null when no parent is set.
        /// </summary>
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        /// <summary>
        /// TotalRecords is a field on each row rather than on a wrapper, so an empty result list
        /// carries no row and therefore no count.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public bool IsHDMComponentLinked { get; set; }
    }
}

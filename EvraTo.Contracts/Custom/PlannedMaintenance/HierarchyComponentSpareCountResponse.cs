/*
 * Describes one component row in a hierarchy: its display and header text, its system area and its
 * number of spares.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class HierarchyComponentSpareCountResponse
    {
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string HeaderText { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// NumberOfSpares and SortOrder are nullable, so null means the value was not given rather
        /// than zero.
        /// </summary>
        [DataMember]
        public int? NumberOfSpares { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
    }
}

/*
 * Defines a menu node that nests copies of itself through ChildMenuItems, forming a tree whose
 * nodes also carry parent ids, group-level flags and a sort index.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageReportingMenuItem
    {
        [DataMember]
        public string CcaId { get; set; }
        [DataMember]
        public string ParentMenuId { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string MenuName { get; set; }
        [DataMember]
        public string ParentPpfId { get; set; }
        [DataMember]
        public bool GroupLevel1 { get; set; }
        [DataMember]
        public bool GroupLevel2 { get; set; }
        [DataMember]
        public bool GroupLevel3 { get; set; }
        /// <summary>
        /// Plain int, so an unset SortIndex is 0, and this type does nothing to break ties between
        /// siblings.
        /// </summary>
        [DataMember]
        public int SortIndex { get; set; }
        [DataMember]
        public bool IsInboundOutboundEvent { get; set; }
        /// <summary>
        /// The DataContract does not set IsReference. A node reachable twice is written twice, and
        /// a cycle makes DataContractSerializer throw.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.VoyageReporting.VoyageReportingMenuItem> ChildMenuItems { get; set; }
    }
}

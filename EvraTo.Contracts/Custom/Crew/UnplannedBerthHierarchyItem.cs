/*
 * Models one node of an unplanned berth tree. Each node has display text, an identifier and a
 * parent identifier, expand and select state, a node type, slot and unplanned berth counts, and
 * child nodes of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UnplannedBerthHierarchyItem
    {
        /// <summary>
        /// The structure is recursive: each child is another item, so the tree serializes as nested
        /// lists. HasChildren is a separate flag and is not derived from this list.
        /// </summary>
        [DataMember]
        public List<UnplannedBerthHierarchyItem> Children { get; set; }
        [DataMember]
        public string DisplayText { get; set; }
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsExpanded { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public UnplannedBerthHierarchyItemType UnplannedBerthItemType { get; set; }
        [DataMember]
        public int SlotsCount { get; set; }
        [DataMember]
        public int UnplannedBerthCount { get; set; }
        [DataMember]
        public string ParentIdentifier { get; set; }
    }
}

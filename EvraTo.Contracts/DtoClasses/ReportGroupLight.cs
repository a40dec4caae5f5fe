/*
 * A lighter report group that nests its contents. It holds its Reports and its child groups as
 * further ReportGroupLight objects, so one instance can carry a whole subtree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ReportGroupLight
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public List<ReportGroupLightTypes.Report> Reports { get; set; }
        /// <summary>
        /// Children repeats this type, so serialization walks the tree recursively. IsReference is
        /// not set, so the graph must have no cycles, and a node shared by two parents is written
        /// twice.
        /// </summary>
        [DataMember]
        public List<ReportGroupLight> Children { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public int DisplayOrder { get; set; }
        [DataMember]
        public bool IsGlobal { get; set; }
        [DataMember]
        public bool IsHidden { get; set; }
        [DataMember]
        public string ParentNode { get; set; }
        [DataMember]
        public string RpgId { get; set; }
    }
}

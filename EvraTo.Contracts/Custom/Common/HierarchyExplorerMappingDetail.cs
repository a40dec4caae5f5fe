/*
 * Describes one hierarchy explorer mapping for a component: its identifiers, maker, model,
 * designer, position, system area and class code, and the pair of source ids it maps from.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class HierarchyExplorerMappingDetail
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string HemId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Designer { get; set; }
        /// <summary>
        /// IsDeleted and IsCritical are plain bools that default to false when absent.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// This pair is named SourceIdReference here but SourceReferenceId in
        /// GetHierarchyExplorerMappingRequest, so code copying between the two must use each name
        /// as written.
        /// </summary>
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceIdReference { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
    }
}

/*
 * Represents one node of a category tree, with a display name and code, several identifiers, a
 * parent link and child details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentCategoryTreeResponse
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string BelvitoCategoryId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool HasChild { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        /// <summary>
        /// Nullable and sits next to HasChild, and nothing here keeps the two consistent.
        /// </summary>
        [DataMember]
        public int? NumberOfChildren { get; set; }
        /// <summary>
        /// A nullable int here, whereas ComponentCategoryTreeRequest carries a field of the same
        /// name as an enum.
        /// </summary>
        [DataMember]
        public int? FunctionalArea { get; set; }
        [DataMember]
        public string PmsPtrId { get; set; }
    }
}

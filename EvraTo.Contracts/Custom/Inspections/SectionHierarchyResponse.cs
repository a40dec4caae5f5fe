/*
 * Section row with a name, code, ordering values and a parent id string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SectionHierarchyResponse
    {
        [DataMember]
        public string SectionName { get; set; }
        /// <summary>
        /// Sequence is a nullable decimal, which allows values between whole numbers (e.g. 1.5
        /// between 1 and 2), while Index is a plain int defaulting to 0.
        /// </summary>
        [DataMember]
        public decimal? Sequence { get; set; }
        [DataMember]
        public string SectionCode { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        /// <summary>
        /// SectionParentId holds a section id string, so a flat list of these rows can describe
        /// nesting.
        /// </summary>
        [DataMember]
        public string SectionParentId { get; set; }
    }
}

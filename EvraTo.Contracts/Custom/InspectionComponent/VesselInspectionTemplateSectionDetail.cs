/*
 * One node of a vessel's section tree: section ids and parent ids, name, code, sequence number,
 * remark, two scale values and a deletion flag, with child nodes nesting the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class VesselInspectionTemplateSectionDetail
    {
        [DataMember]
        public string AsdId { get; set; }
        [DataMember]
        public string AsdIdParent { get; set; }
        [DataMember]
        public string SecId { get; set; }
        [DataMember]
        public string SecIdParent { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public decimal? StandardScale { get; set; }
        [DataMember]
        public string SectionCode { get; set; }
        [DataMember]
        public decimal? SequenceNumber { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// StandardScale and MaintainerSectionStandardScale are separate decimal? values; nothing
        /// here picks one over the other or copies between them.
        /// </summary>
        [DataMember]
        public decimal? MaintainerSectionStandardScale { get; set; }
        [DataMember]
        public List<VesselInspectionTemplateSectionDetail> ChildSectionDetail { get; set; }
    }
}

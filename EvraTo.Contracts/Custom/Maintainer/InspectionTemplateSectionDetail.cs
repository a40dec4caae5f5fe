/*
 * One section of an inspection template, forming a tree: ChildSections holds nested sections of
 * the same type. ImageDetail, MappedSystemAreaDetail and QuestionDetail all use
 * InspectionTemplateSubSectionDetail, so one row type carries images, system areas and questions,
 * told apart by the list each row sits in. SubSectionAttributes and MappedComponents attach
 * attribute rows and InspectionComponentMapping rows to the section.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateSectionDetail
    {
        [DataMember]
        public string SecId { get; set; }
        [DataMember]
        public string TplId { get; set; }
        /// <summary>
        /// SecIdParent and ChildSections both describe nesting, and nothing in this class keeps the
        /// two in step.
        /// </summary>
        [DataMember]
        public string SecIdParent { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string IalIdProfile { get; set; }
        [DataMember]
        public string ProfileDescription { get; set; }
        [DataMember]
        public string ProfilePath { get; set; }
        [DataMember]
        public string SectionCode { get; set; }
        [DataMember]
        public decimal? SectionSequenceNumber { get; set; }
        [DataMember]
        public string IalIdConductInspection { get; set; }
        [DataMember]
        public string ConductInspectionDescription { get; set; }
        [DataMember]
        public bool IsChaperReferenceRequired { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsUserDefinedSubSection { get; set; }
        /// <summary>
        /// Nullable, so a section without an interval carries null rather than 0.
        /// </summary>
        [DataMember]
        public int? InspectionInterval { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        [DataMember]
        public decimal? StandardScale { get; set; }
        /// <summary>
        /// A nullable bool: true, false, or null when the question is not set.
        /// </summary>
        [DataMember]
        public bool? IsApplicableForVessel { get; set; }
        [DataMember]
        public string ItcId { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
        /// <summary>
        /// A recursive list. The tree can be as deep as the data, but without reference
        /// preservation the serializer cannot handle a section that appears under itself.
        /// </summary>
        [DataMember]
        public List<InspectionTemplateSectionDetail> ChildSections { get; set; }
        [DataMember]
        public List<InspectionTemplateSubSectionDetail> ImageDetail { get; set; }
        [DataMember]
        public List<InspectionTemplateSubSectionDetail> MappedSystemAreaDetail { get; set; }
        [DataMember]
        public List<InspectionTemplateSubSectionDetail> QuestionDetail { get; set; }
        /// <summary>
        /// Holds mapping rows of a type from the InspectionComponent contracts namespace; like the
        /// other lists here, it deserializes as null when omitted.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.InspectionComponent.InspectionComponentMapping> MappedComponents { get; set; }
        [DataMember]
        public List<InspectionTemplateSectionAttribute> SubSectionAttributes { get; set; }
    }
}

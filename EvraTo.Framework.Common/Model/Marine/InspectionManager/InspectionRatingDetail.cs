/*
 * Node of an inspection rating tree, where a node can stand for a section, subsection or question
 * and its children are held in ChildSectionRatings of the same type. A node carries general and
 * operational rating values and grades, attachment and finding counts, and the question's answer
 * alongside answers from two earlier inspections. It also carries risk rating values and flags for
 * what is required and whether that has been met. Parents are linked both by nesting and by the
 * ParentVisId, ParentSecId and ParentSectionName strings, and nothing here keeps the two in
 * agreement.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionRatingDetail
    {
        [DataMember]
        public string SectionName { get; set; }
        /// <summary>
        /// Recursive list that may be null or empty on a leaf. HasChildNodes is a separate flag and
        /// is not derived from this list.
        /// </summary>
        [DataMember]
        public List<InspectionRatingDetail> ChildSectionRatings { get; set; }
        [DataMember]
        public bool? HasAttachmentAddedForSection { get; set; }
        [DataMember]
        public string IssId { get; set; }
        [DataMember]
        public int? TotalAttachmentCount { get; set; }
        [DataMember]
        public string VisId { get; set; }
        [DataMember]
        public string ParentVisId { get; set; }
        [DataMember]
        public string SecId { get; set; }
        [DataMember]
        public string ParentSecId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ParentSectionName { get; set; }
        [DataMember]
        public string CodeNo { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// The general rating values are nullable decimals: the standard scale, a first and second
        /// average, and the current report value. GeneralCurrentReportGrade holds the grade as
        /// text.
        /// </summary>
        [DataMember]
        public decimal? GeneralStandardScaleValue { get; set; }
        [DataMember]
        public decimal? GeneralFirstAverageValue { get; set; }
        [DataMember]
        public decimal? GeneralSecondAverageValue { get; set; }
        [DataMember]
        public decimal? GeneralCurrentReportValue { get; set; }
        [DataMember]
        public string CurrentPerformanceRatingDescription { get; set; }
        [DataMember]
        public decimal? OperationalCurrentReportValue { get; set; }
        [DataMember]
        public string GeneralCurrentReportGrade { get; set; }
        [DataMember]
        public int? TotalFindings { get; set; }
        [DataMember]
        public int? TotalTechnicalDefects { get; set; }
        /// <summary>
        /// SequenceNumber is a nullable decimal, so it can hold fractional positions such as 1.5.
        /// </summary>
        [DataMember]
        public decimal? SequenceNumber { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool? IsGeneralRatingRequired { get; set; }
        [DataMember]
        public bool? IsPerformanceRatingRequired { get; set; }
        [DataMember]
        public bool? IsGeneralRatingFindingRequired { get; set; }
        [DataMember]
        public bool? IsPhotographRequired { get; set; }
        [DataMember]
        public bool? RequiredPhotographAttached { get; set; }
        [DataMember]
        public bool? IsPerformanceRatingFindingRequired { get; set; }
        [DataMember]
        public string VsdId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public string AnswerTypeId { get; set; }
        [DataMember]
        public string Answer { get; set; }
        [DataMember]
        public string AnswerComment { get; set; }
        [DataMember]
        public string QuestionRemarks { get; set; }
        /// <summary>
        /// The LastInspection and SecondLastInspection members carry the answer, comment and risk
        /// rating value from two earlier inspections, beside the current Answer and
        /// RiskRatingValue.
        /// </summary>
        [DataMember]
        public string LastInspectionAnswer { get; set; }
        [DataMember]
        public string LastInspectionAnswerComment { get; set; }
        [DataMember]
        public string SecondLastInspectionAnswer { get; set; }
        [DataMember]
        public string SecondLastInspectionAnswerComment { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public decimal? RiskRatingValue { get; set; }
        [DataMember]
        public decimal? SecondLastInspectionRiskRatingValue { get; set; }
        [DataMember]
        public decimal? LastInspectionRiskRatingValue { get; set; }
        [DataMember]
        public int? SectionFindingsCount { get; set; }
        [DataMember]
        public int? SectionAttachmentsCount { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
        /// <summary>
        /// The CouldNotInspect flags are plain bools, so false is sent both when the value is false
        /// and when it was never set.
        /// </summary>
        [DataMember]
        public bool GeneralPreviousReportCouldNotInspect { get; set; }
        [DataMember]
        public bool GeneralSecondLastReportCouldNotInspect { get; set; }
        [DataMember]
        public bool CouldNotInspect { get; set; }
        /// <summary>
        /// HierarchyLevel defaults to 0 when unset. IsSection, IsQuestion and the subsection flags
        /// are independent bools, so more than one of them may be true at once.
        /// </summary>
        [DataMember]
        public int HierarchyLevel { get; set; }
        [DataMember]
        public bool IsSection { get; set; }
        [DataMember]
        public bool IsUserDefinedSubSection { get; set; }
        [DataMember]
        public bool IsHierarchySubSection { get; set; }
        [DataMember]
        public bool HasChildNodes { get; set; }
        [DataMember]
        public bool IsQuestion { get; set; }
        [DataMember]
        public bool IsSectionRiskRatingApplicable { get; set; }
        /// <summary>
        /// SectionHasRequiredQuestion and AllRequiredQuestionAnswered are carried as the producer
        /// sets them. Nothing here computes them from IsQuestionRequired on child nodes.
        /// </summary>
        [DataMember]
        public bool SectionHasRequiredQuestion { get; set; }
        [DataMember]
        public bool AllRequiredQuestionAnswered { get; set; }
        [DataMember]
        public bool IsQuestionRequired { get; set; }
    }
}

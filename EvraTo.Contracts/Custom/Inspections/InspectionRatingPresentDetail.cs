/*
 * Data contract of a present rating: template, rating and grade ids, grade names with nullable int
 * values, an attachment count, a scale and a list of applicable section attribute ids. It is the
 * type of the Rating member on InspectionRatingDetailRequest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingPresentDetail
    {
        /// <summary>
        /// Plain bool, false when omitted.
        /// </summary>
        [DataMember]
        public bool CouldNotInspect { get; set; }
        [DataMember]
        public string Detail { get; set; }
        [DataMember]
        public string GeneralGradeId { get; set; }
        [DataMember]
        public string PerformanceGradeId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string GeneralGrade { get; set; }
        /// <summary>
        /// GeneralValue and OperationalValue are nullable ints kept beside the GeneralGrade and
        /// OperationalGrade strings. The type itself does not keep each value consistent with its
        /// grade.
        /// </summary>
        [DataMember]
        public int? GeneralValue { get; set; }
        [DataMember]
        public string OperationalGrade { get; set; }
        [DataMember]
        public int? OperationalValue { get; set; }
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public decimal? AgreedStandardScale { get; set; }
        [DataMember]
        public string IalIdConductInspection { get; set; }
        /// <summary>
        /// Not initialized, so it is null unless set.
        /// </summary>
        [DataMember]
        public List<string> ApplicableSectionAttributeIds { get; set; }
    }
}

/*
 * Describes one inspection finding for a vessel. It covers the description and reference numbers,
 * category, component, system area and rank, the issued, due and cleared dates, a linked defect,
 * and action and document counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class InspectionRatingFindingDetail
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string VesselReferenceNo { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// ClearedActionCount, DocumentCount and ManageActionCount are plain ints, so a missing
        /// count reads as 0.
        /// </summary>
        [DataMember]
        public int ClearedActionCount { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string CorrectionActionAssignedToName { get; set; }
        /// <summary>
        /// DateCleared, DateIssued and DueDate are nullable, so a finding not yet cleared can carry
        /// DateCleared null.
        /// </summary>
        [DataMember]
        public DateTime? DateCleared { get; set; }
        [DataMember]
        public DateTime? DateIssued { get; set; }
        /// <summary>
        /// DefectId and DefectNumber are both optional strings.
        /// </summary>
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionReferenceNo { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int ManageActionCount { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        /// <summary>
        /// A plain bool, false when absent.
        /// </summary>
        [DataMember]
        public bool RaiseTechnicalDefect { get; set; }
        /// <summary>
        /// Ids and names travel as paired strings, such as RankId with RankName and SystemAreaId
        /// with SystemAreaName.
        /// </summary>
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RiskAssessmentCategoryId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

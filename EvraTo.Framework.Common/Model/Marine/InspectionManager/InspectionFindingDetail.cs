/*
 * Full detail of one inspection finding. It covers identifiers, issue, due and cleared dates, risk
 * ratings and the reason a rating changed, PSC codes, responsibility and role data, causal factor
 * texts, hierarchy mappings and attribute details. Instance properties marked DataMember travel
 * with the object. The static counters are not instance members, so DataContract serialization
 * skips them, and every instance in the same process reads and writes the same values. Nullable
 * members stay null when unset, while IsClearActions and PotentialRisk default to false and 0.
 */
using EvraTo.Contracts.Custom.Inspections;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionFindingDetail
    {
        [DataMember]
        public string DefId { get; set; }
        /// <summary>
        /// This counter is static and has no DataMember, so it holds one shared value for the whole
        /// type and is never part of a serialized finding. The other static counters below behave
        /// the same way.
        /// </summary>
        public static int AuditPendingClosureCount { get; set; }
        [DataMember]
        public DateTime? DateCleared { get; set; }
        [DataMember]
        public DateTime? DateDue { get; set; }
        [DataMember]
        public DateTime? DateIssued { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        public static int InspectionAuditFindingOutstandingCount { get; set; }
        public static int InspectionAuditFindingOverdueCount { get; set; }
        public static int InspectionFindingOutstandingCount { get; set; }
        public static int InspectionFindingOverdueCount { get; set; }
        public static int PendingClosureCount { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RiskAssessmentCategoryId { get; set; }
        /// <summary>
        /// TotalInspectionAuditCount and TotalInspectionCountWithoutAudit are static totals shared
        /// by all instances. A deserialized finding never brings values for them.
        /// </summary>
        public static int TotalInspectionAuditCount { get; set; }
        public static int TotalInspectionCountWithoutAudit { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string PotentialRiskId { get; set; }
        /// <summary>
        /// ActualRiskId sits beside PotentialRiskId. ReasonOfRiskRatingChange is a free-text
        /// string, and nothing here requires it to be set when the two ids differ.
        /// </summary>
        [DataMember]
        public string ActualRiskId { get; set; }
        [DataMember]
        public string ReasonOfRiskRatingChange { get; set; }
        [DataMember]
        public string ViqId { get; set; }
        [DataMember]
        public string VisId { get; set; }
        /// <summary>
        /// IsDeleted and DefRaiseTechnicalDefect are nullable, so null is distinct from false.
        /// IsClearActions below is a plain bool and defaults to false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string ClearedBy { get; set; }
        [DataMember]
        public string ControlManagementFailure { get; set; }
        [DataMember]
        public string DefCompanyReply { get; set; }
        [DataMember]
        public bool? DefRaiseTechnicalDefect { get; set; }
        [DataMember]
        public string HumanFactors { get; set; }
        [DataMember]
        public string IcrId { get; set; }
        [DataMember]
        public string InspectionfindingTypeId { get; set; }
        [DataMember]
        public string InspectionReferenceNo { get; set; }
        [DataMember]
        public string Jobfactors { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PscActionCodeId { get; set; }
        [DataMember]
        public string PscGroupCodeId { get; set; }
        [DataMember]
        public string PscSubCodeId { get; set; }
        [DataMember]
        public string RiskAssessmentAreaId { get; set; }
        [DataMember]
        public string SubstandardActs { get; set; }
        [DataMember]
        public string SubstandardConditions { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselReferenceNo { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public bool IsClearActions { get; set; }
        /// <summary>
        /// VlkIdResponsibility, DefRoleId with RoleName, and DefThirdPartyPosition are independent
        /// strings. No rule here ties them together or requires any one of them.
        /// </summary>
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string DefRoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string DefThirdPartyPosition { get; set; }
        [DataMember]
        public string InspectionFindingTypeName { get; set; }
        [DataMember]
        public string PscActionCode { get; set; }
        [DataMember]
        public string PscGroupCode { get; set; }
        [DataMember]
        public string PscSubCode { get; set; }
        [DataMember]
        public string RiskAssessmentAreaName { get; set; }
        [DataMember]
        public string RiskAssessmentCategoryName { get; set; }
        /// <summary>
        /// HierarchyExplorerMappingDetail and InspectionAttributeDetails come from the custom
        /// Common and Inspections contract namespaces. Both lists stay null when they are not
        /// assigned.
        /// </summary>
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
        /// <summary>
        /// PotentialRisk is a non-nullable int that sits next to the string PotentialRiskId, so an
        /// unset value is sent as 0.
        /// </summary>
        [DataMember]
        public int PotentialRisk { get; set; }
        [DataMember]
        public string PotentialRiskDescription { get; set; }
        [DataMember]
        public string Chapter { get; set; }
        [DataMember]
        public string IalIdCategory { get; set; }
        [DataMember]
        public string ViqTMSAKPI { get; set; }
        [DataMember]
        public string DefISMCode { get; set; }
        [DataMember]
        public string DefPIF { get; set; }
        [DataMember]
        public string InspectionChapterReferenceIcrDescription { get; set; }
        [DataMember]
        public string InspectionChapterReferenceNtyId { get; set; }
        [DataMember]
        public List<InspectionAttributeDetails> AttributeDetail { get; set; }
    }
}

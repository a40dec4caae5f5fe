/*
 * Serializable full record of one defect work order. It pairs ids with display text (CategoryId
 * with Category, PriorityId with Priority and so on) and holds dates, cost, off-hire values,
 * reopen details and flags. It also carries lists of accessory work, actions taken,
 * specifications, additional jobs, required parts and requisitions, plus one nested DefectMapping
 * object. The serializer writes the whole graph, so every nested type must be serializable.
 * Nothing in the type keeps an id in step with its text.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectWorkOrder
    {
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// GuaranteeClaimRequired is a plain bool and reads false when omitted. Related facts such
        /// as IsCritical and IncludeInDamageForm are bool? and can be null.
        /// </summary>
        [DataMember]
        public bool GuaranteeClaimRequired { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string NtyId { get; set; }
        [DataMember]
        public string DefectSystemArea { get; set; }
        [DataMember]
        public string VsaId { get; set; }
        [DataMember]
        public string DefectSubSystemArea { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        [DataMember]
        public string StaffTypeId { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string OffHirePeriodId { get; set; }
        [DataMember]
        public bool? IsOffHire { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// EstimatedPeriod is an int? whose unit the type does not state; null means no value was
        /// sent.
        /// </summary>
        [DataMember]
        public int? EstimatedPeriod { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        /// <summary>
        /// Every date on this record is DateTime?, so each may be null on its own, and the type
        /// does not enforce any order between them.
        /// </summary>
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public DateTime? LastCompleteDate { get; set; }
        [DataMember]
        public DateTime? FoundDate { get; set; }
        /// <summary>
        /// EstimatedCost is decimal?, which keeps amounts such as 0.1 exact. CurId is a separate
        /// string beside it.
        /// </summary>
        [DataMember]
        public decimal? EstimatedCost { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IncludeInDamageForm { get; set; }
        [DataMember]
        public string DamageFormNumber { get; set; }
        [DataMember]
        public string GuaranteeClaimNumber { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        [DataMember]
        public string RepairSpecification { get; set; }
        [DataMember]
        public bool? ApprovalRequired { get; set; }
        [DataMember]
        public string YardGuaranteeClaimNumber { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        /// <summary>
        /// These five bools, like IsBlocked, IsCocRequired and IsFromReopenDefect, are
        /// non-nullable. They read false when omitted, so absence cannot be told apart from false.
        /// </summary>
        [DataMember]
        public bool IsRegulatoryAuthority { get; set; }
        [DataMember]
        public bool DispensationInPlace { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        [DataMember]
        public bool IsMOCRequired { get; set; }
        [DataMember]
        public bool IsGasFree { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string InspectionFindingId { get; set; }
        [DataMember]
        public string HazzocId { get; set; }
        [DataMember]
        public string OffHirePeriod { get; set; }
        /// <summary>
        /// DefectMapping is a single nested object, null when not sent.
        /// </summary>
        [DataMember]
        public VesModuleAssociationDetail DefectMapping { get; set; }
        [DataMember]
        public bool IsBlocked { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
        /// <summary>
        /// OffHireHours and OffHireMins are separate int? parts. Nothing here limits OffHireMins to
        /// below 60 or relates the pair to OffHirePeriod or OffHirePeriodId.
        /// </summary>
        [DataMember]
        public int? OffHireHours { get; set; }
        [DataMember]
        public int? OffHireMins { get; set; }
        [DataMember]
        public bool IsCocRequired { get; set; }
        [DataMember]
        public string DwcId { get; set; }
        [DataMember]
        public string DalIdCOCStatus { get; set; }
        [DataMember]
        public string HotelDefectWorkOrderId { get; set; }
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string ClaimNumber { get; set; }
        [DataMember]
        public string DalIdFlagStatus { get; set; }
        /// <summary>
        /// RescheduleCount is int?, so null and 0 remain different values.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string InvestigationAnalysis { get; set; }
        [DataMember]
        public string InvestigationConclusion { get; set; }
        /// <summary>
        /// The reopen fields are independent values, and the type does not require them to be all
        /// set or all null.
        /// </summary>
        [DataMember]
        public string ReopenedByUserId { get; set; }
        [DataMember]
        public string ReopenedByName { get; set; }
        [DataMember]
        public string ReopenedByRoleId { get; set; }
        [DataMember]
        public string ReopenedByRole { get; set; }
        [DataMember]
        public DateTime? ReopenedDate { get; set; }
        [DataMember]
        public string ReopenedComments { get; set; }
        [DataMember]
        public bool IsFromReopenDefect { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// Description and DefectDescription are separate strings, and neither is derived from the
        /// other.
        /// </summary>
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        /// <summary>
        /// None of the lists is initialized, so each is null on a new instance or when it is absent
        /// from the payload.
        /// </summary>
        [DataMember]
        public List<DefectAccessoryWork> AccessoryWork { get; set; }
        [DataMember]
        public List<DefectActionTaken> ActionTaken { get; set; }
        [DataMember]
        public List<DefectSpecification> Specification { get; set; }
        [DataMember]
        public List<DefectAdditionalJob> AdditionalJob { get; set; }
        [DataMember]
        public List<SearchPartResponse> RequiredParts { get; set; }
        [DataMember]
        public List<DefectRequisition> Requisition { get; set; }
    }
}

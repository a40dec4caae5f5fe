/*
 * Serializable data contract for one inspection, holding identifiers, dates, inspector and vessel
 * details, report status, risk-rating state, screening data and three nested lists. Most value
 * members are nullable so an unsent value stays null, while a few bool, byte and int members fall
 * back to false or 0. Many concepts arrive twice, as an id string and a display string, and the
 * class keeps no link between the pair. No member sets an Order, so DataContractSerializer writes
 * them alphabetically by name rather than in declaration order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class Inspection
    {
        /// <summary>
        /// Plain string key, null unless set; its format is not checked here.
        /// </summary>
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// FromDate and EndDate are independent nullable values; the class does not check that one
        /// comes before the other.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// Report status arrives as this id, as StatusId, and as ReportStatusName with
        /// ReportStatusShortCode; none is derived from another in this class.
        /// </summary>
        [DataMember]
        public string IalIdReportStatus { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VstReportEditableBy { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        /// <summary>
        /// float?, so fractional day counts are kept; null means no value was sent.
        /// </summary>
        [DataMember]
        public float? DaysDetained { get; set; }
        [DataMember]
        public string InspectorName { get; set; }
        /// <summary>
        /// Nullable int with no unit or range enforced here; NextVisit is not computed from it.
        /// </summary>
        [DataMember]
        public int? InspectionTypeDefaultInterval { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrwIdInspector { get; set; }
        [DataMember]
        public string CrwIdTpInspector { get; set; }
        /// <summary>
        /// Stored as sent, not derived from FromDate or any interval member.
        /// </summary>
        [DataMember]
        public DateTime? NextVisit { get; set; }
        [DataMember]
        public string UsrIdInspector { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// Rating, VesselRating and RiskRating are separate members of different types (float?,
        /// int?, string), and none is calculated from another here.
        /// </summary>
        [DataMember]
        public float? Rating { get; set; }
        [DataMember]
        public int? VstVersionNo { get; set; }
        /// <summary>
        /// C# is case-sensitive, so Where is an ordinary identifier and serializes under that name.
        /// </summary>
        [DataMember]
        public string Where { get; set; }
        [DataMember]
        public string CargoTypeId { get; set; }
        [DataMember]
        public bool? ConcentratedInspectionCampaign { get; set; }
        /// <summary>
        /// Inspector name parts held beside the combined InspectorName; the class does not join or
        /// split them.
        /// </summary>
        [DataMember]
        public string InspectorForename { get; set; }
        [DataMember]
        public string InspectorSurname { get; set; }
        [DataMember]
        public string InspectorTitle { get; set; }
        /// <summary>
        /// byte? rather than bool, so it holds 0 to 255 or null; the class attaches no meaning to
        /// particular values.
        /// </summary>
        [DataMember]
        public byte? VesselDetained { get; set; }
        [DataMember]
        public string VrpAbbr { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string ExecutiveSummary { get; set; }
        [DataMember]
        public string IalIdDetentionStatus { get; set; }
        [DataMember]
        public string InspectionCategory { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        /// <summary>
        /// These three plain bools default to false, so a payload that omits one reads as false,
        /// not as unknown.
        /// </summary>
        [DataMember]
        public bool IsInspectedByOffice { get; set; }
        [DataMember]
        public bool IsInspectedByShipStaff { get; set; }
        /// <summary>
        /// Not initialized, so the list is null until set; readers should check for null before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.Maintainer.VesselInspectionOfficeReviewerDetail> OfficeReviewerDetail { get; set; }
        /// <summary>
        /// byte?, like VesselDetained, with the same 0 to 255 or null range.
        /// </summary>
        [DataMember]
        public byte? RefusalofAccessIssued { get; set; }
        [DataMember]
        public DateTime? ReportIssued { get; set; }
        /// <summary>
        /// The three VrpOther members differ in type: the first two are int?, the third is a
        /// string.
        /// </summary>
        [DataMember]
        public int? VrpOther1 { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool IsInspectedByThirdParty { get; set; }
        [DataMember]
        public bool? IsInternalType { get; set; }
        /// <summary>
        /// Null unless supplied, like the other two lists.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.Marine.MarineQuestionAnswerDetailResponse> MappedQuestions { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// Non-nullable byte, so an unset value is 0 and cannot be told apart from a sent 0.
        /// </summary>
        [DataMember]
        public byte ReportRequired { get; set; }
        /// <summary>
        /// Element type comes from the Custom.Inspections namespace; null when not supplied.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.Inspections.InspectionScheduleDetail> ScheduleDetails { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public int? VesselRating { get; set; }
        [DataMember]
        public int? VrpOther2 { get; set; }
        /// <summary>
        /// Screening status arrives as this id and as the ScreeningStatus text further down;
        /// nothing links the two.
        /// </summary>
        [DataMember]
        public string ScreeningStatusId { get; set; }
        [DataMember]
        public string ActivityType { get; set; }
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string CargoTypeDescription { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Two sets of three name parts follow, one for crew personal details and one for the temp
        /// records; none is combined into another here.
        /// </summary>
        [DataMember]
        public string CrewPersonalDetailCrwForeName { get; set; }
        [DataMember]
        public string CrewPersonalDetailCrwMiddleNames { get; set; }
        [DataMember]
        public string CrewPersonalDetailCrwSurname { get; set; }
        [DataMember]
        public string CrewPersonalDetailsTempCrtForename { get; set; }
        [DataMember]
        public string CrewPersonalDetailsTempCrtMiddleNames { get; set; }
        [DataMember]
        public string CrewPersonalDetailsTempCrtSurname { get; set; }
        [DataMember]
        public DateTime? DateClosed { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string InspectionTemplateName { get; set; }
        /// <summary>
        /// decimal? holds a value such as 1.1 exactly, which float would round.
        /// </summary>
        [DataMember]
        public decimal? InspectionTemplateVersionNo { get; set; }
        /// <summary>
        /// The three inspection-type flags are nullable, so null, true and false are all distinct
        /// states.
        /// </summary>
        [DataMember]
        public bool? InspectionTypeNextDueDateEditable { get; set; }
        [DataMember]
        public bool? InspectionTypeRequiredNextDueDate { get; set; }
        [DataMember]
        public bool? InspectionTypeRequireDocument { get; set; }
        /// <summary>
        /// Nullable, unlike the plain bool flags near it, and kept apart from
        /// DeleteInspectionReason with no check between them.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool? OfficeApprovalRequired { get; set; }
        [DataMember]
        public string ReportStatusName { get; set; }
        [DataMember]
        public string ReportStatusShortCode { get; set; }
        [DataMember]
        public string RiskRating { get; set; }
        [DataMember]
        public string RiskRatingAction { get; set; }
        [DataMember]
        public string RitIdRiskRating { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatedByUserName { get; set; }
        [DataMember]
        public string UserDetailInspectorUsrDisplayName { get; set; }
        [DataMember]
        public string VrpOther3 { get; set; }
        [DataMember]
        public int? VrpType2 { get; set; }
        [DataMember]
        public string VrpType3 { get; set; }
        [DataMember]
        public string VstOriginator { get; set; }
        /// <summary>
        /// Plain bools, false when unset.
        /// </summary>
        [DataMember]
        public bool IsCompleteReport { get; set; }
        [DataMember]
        public bool IsExecutionSummaryRequired { get; set; }
        [DataMember]
        public string DeleteInspectionReason { get; set; }
        /// <summary>
        /// Risk members stay null when unsent; nothing clears or checks them when
        /// IsRiskRatingApplicable is false.
        /// </summary>
        [DataMember]
        public string RiskRatingColor { get; set; }
        /// <summary>
        /// Plain bool defaulting to false.
        /// </summary>
        [DataMember]
        public bool IsRiskRatingApplicable { get; set; }
        [DataMember]
        public string RiskRatingCondition { get; set; }
        [DataMember]
        public string RiskRatingDescription { get; set; }
        /// <summary>
        /// decimal? keeps the rating value exact, with null meaning no value.
        /// </summary>
        [DataMember]
        public decimal? RiskRatingValue { get; set; }
        [DataMember]
        public string OverallSummary { get; set; }
        /// <summary>
        /// The ApplicableFor flags are separate from the IsInspectedBy flags; no rule here ties the
        /// two sets together.
        /// </summary>
        [DataMember]
        public bool ApplicableForOffice { get; set; }
        [DataMember]
        public bool ApplicableForThirdParty { get; set; }
        [DataMember]
        public bool ApplicableForShipStaff { get; set; }
        /// <summary>
        /// These interval ids are strings, distinct from the int? InspectionTypeDefaultInterval.
        /// </summary>
        [DataMember]
        public string IalIdDefInterval { get; set; }
        [DataMember]
        public string IalIdInitialInterval { get; set; }
        [DataMember]
        public DateTime? ScreeningAcceptedDate { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable ScreeningDate in InspectionOmvScreeningLite.
        /// </summary>
        [DataMember]
        public DateTime? ScreeningDate { get; set; }
        [DataMember]
        public string ScreeningStatus { get; set; }
        [DataMember]
        public string ScreeningCompanyName { get; set; }
    }
}

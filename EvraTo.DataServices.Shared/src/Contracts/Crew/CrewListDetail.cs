/*
 * Flat, serializable row for one crew planning entry, combining the onboard crew member's service
 * and contract, the reliever planned against the berth, travel for each side, document, training
 * and task counts, and display colour codes. All members are plain auto-properties with no logic,
 * so nothing here keeps an id in step with its description or a count within its total. Nullable
 * members can say "not supplied" with null, while plain int and bool members fall back to 0 and
 * false when absent. Three List members carry the nested data and stay null unless sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    /// <summary>
    /// No Name or Namespace is given, so the contract name comes from the class name and CLR
    /// namespace; renaming or moving the class changes what clients see. No DataMember sets Order,
    /// so DataContractSerializer writes members alphabetically, from AgreedPolicyCount to
    /// WageScaleRequiredType, and expects them back in that order rather than in declaration order.
    /// </summary>
    [DataContract]
    public class CrewListDetail
    {
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public bool IsCrewRankUpdateRequired { get; set; }
        /// <summary>
        /// Null when the payload omits it: DataContractSerializer builds the object without running
        /// a constructor, and no initializer exists here anyway, so check for null before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<string> ServiceRecordsToBeCancelled { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        /// <summary>
        /// Dates here are DateTime?, so a missing date is null and comparisons against it yield
        /// false rather than throwing.
        /// </summary>
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// ContractDays holds only the number and ContractLengthUnits the unit as free text, so a
        /// value of 6 means nothing until read with that string; no conversion between units
        /// happens here.
        /// </summary>
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public bool IsCancelledRequirmentRequest { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string RequirementCancelNotes { get; set; }
        /// <summary>
        /// A nullable int rather than an enum, so any integer passes through deserialization
        /// without a range check.
        /// </summary>
        [DataMember]
        public int? RequirementSubStatus { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        /// <summary>
        /// Null when not sent, like ServiceRecordsToBeCancelled and BerthNationalityMappingList.
        /// </summary>
        [DataMember]
        public List<CrewApprovalMemoDetail> CrewApprovalMemoDetails { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        /// <summary>
        /// Three-state: null means not supplied and is distinct from false, which the plain bool
        /// IsOnboardCrewTPA further down cannot express.
        /// </summary>
        [DataMember]
        public bool? IsOnboardCrewTpacrew { get; set; }
        [DataMember]
        public bool? IsRelieverCrewTpacrew { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string OnboardCrewTpaname { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string RelieverTpaname { get; set; }
        [DataMember]
        public string SubStatus { get; set; }
        [DataMember]
        public string CrewWagesContractId { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string MobilisationCellDesc { get; set; }
        [DataMember]
        public string TPAOfficeId { get; set; }
        [DataMember]
        public string TPAOffice { get; set; }
        [DataMember]
        public string SfcOfficeId { get; set; }
        [DataMember]
        public string SfcOffice { get; set; }
        /// <summary>
        /// Colour values are plain strings with no format check; whatever the source stores is
        /// passed on unchanged.
        /// </summary>
        [DataMember]
        public string BackgroundColor { get; set; }
        [DataMember]
        public string ForegroundColor { get; set; }
        [DataMember]
        public string BorderColor { get; set; }
        [DataMember]
        public string RelieverWageScaleDescription { get; set; }
        [DataMember]
        public string RelieverPayScaleRank { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string RelieverOwnerPoolId { get; set; }
        [DataMember]
        public string JsaJobDetailId { get; set; }
        [DataMember]
        public string JsaJobDetailName { get; set; }
        /// <summary>
        /// The TORVALIX prefix is cased differently across these three members; wire names match
        /// property names exactly and are case-sensitive, so clients must use each casing as
        /// written.
        /// </summary>
        [DataMember]
        public string TORVALIXStatusId { get; set; }
        [DataMember]
        public string TORVALIXStatusDescription { get; set; }
        [DataMember]
        public string TorvalixStatusShortCode { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public int? SlotNumber { get; set; }
        /// <summary>
        /// Plain int: 0 both when no recruitment ids exist and when the member is absent, so the
        /// two cases look the same.
        /// </summary>
        [DataMember]
        public int RecruitmentIdCount { get; set; }
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
        [DataMember]
        public bool? IsWageScaleSettingRequired { get; set; }
        /// <summary>
        /// These non-nullable flags read false when absent, so a missing flag cannot be told from a
        /// real false.
        /// </summary>
        [DataMember]
        public bool IsOnboardCrewTPA { get; set; }
        [DataMember]
        public bool IsCrewEmpTypeTPA { get; set; }
        [DataMember]
        public bool IsRelieverTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public bool IsBerthPlanTPA { get; set; }
        [DataMember]
        public bool? IsNANProcessRequired { get; set; }
        [DataMember]
        public bool? IsRestrictNAN { get; set; }
        /// <summary>
        /// AgreedPolicyCount and TotalPolicyCount are set independently; nothing keeps the first at
        /// or below the second, and both are 0 when absent, so a ratio needs a guard for 0 of 0.
        /// </summary>
        [DataMember]
        public int AgreedPolicyCount { get; set; }
        [DataMember]
        public int TotalPolicyCount { get; set; }
        [DataMember]
        public DateTime? RelieverStartDate { get; set; }
        [DataMember]
        public DateTime? RelieverEndDate { get; set; }
        /// <summary>
        /// The visa counts here and the passport, seaman book and medical certificate counts
        /// further down are all plain ints reading 0 when absent.
        /// </summary>
        [DataMember]
        public int USAVisaCount { get; set; }
        [DataMember]
        public int SchengenVisaCount { get; set; }
        [DataMember]
        public bool IsRefreshFromGanttView { get; set; }
        [DataMember]
        public bool IsPlannedRecordFromEndorsedCandidates { get; set; }
        /// <summary>
        /// Nullable unlike the counts around it, so null (not supplied) and 0 (none) stay distinct.
        /// </summary>
        [DataMember]
        public int? CrewLineupDocCount { get; set; }
        [DataMember]
        public DateTime? PlannedStartDate { get; set; }
        /// <summary>
        /// NumberOfRecordsPlanned and BerthPlannedRecords further down are separate ints with no
        /// link kept between them.
        /// </summary>
        [DataMember]
        public int NumberOfRecordsPlanned { get; set; }
        [DataMember]
        public bool IsRelieverWageScaleAssigned { get; set; }
        [DataMember]
        public int? RelieverWageScaleSeniorityYear { get; set; }
        [DataMember]
        public bool IsOnBoardPermanentContract { get; set; }
        [DataMember]
        public bool IsRelieverPermanentContract { get; set; }
        [DataMember]
        public string BerthType { get; set; }
        [DataMember]
        public string BerthTypeDescription { get; set; }
        [DataMember]
        public bool SafeManning { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string RelieverNationality { get; set; }
        [DataMember]
        public string OnboardCrewPCN { get; set; }
        [DataMember]
        public DateTime? RequestedEndDate { get; set; }
        [DataMember]
        public string RelieverId { get; set; }
        [DataMember]
        public string RelieverPCN { get; set; }
        [DataMember]
        public string RelieverFirstName { get; set; }
        [DataMember]
        public string RelieverMiddleName { get; set; }
        [DataMember]
        public string RelieverLastName { get; set; }
        [DataMember]
        public string CrewOffice { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string ReasonShortCode { get; set; }
        [DataMember]
        public string PortOn { get; set; }
        [DataMember]
        public string PortOff { get; set; }
        [DataMember]
        public string MovementTypeId { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        [DataMember]
        public string CrewCurrentRank { get; set; }
        [DataMember]
        public DateTime? StatusEndDate { get; set; }
        [DataMember]
        public int BerthPlannedRecords { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public int PassportCount { get; set; }
        [DataMember]
        public int SeamanBookCount { get; set; }
        [DataMember]
        public int MedicalCertificateCount { get; set; }
        [DataMember]
        public bool? IsRelieverStatusReady { get; set; }
        [DataMember]
        public string CrewGender { get; set; }
        [DataMember]
        public string TorvalixStatusColorCode { get; set; }
        [DataMember]
        public DateTime? SVLFrom { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string ContractCompany { get; set; }
        [DataMember]
        public DateTime? PmosDate { get; set; }
        [DataMember]
        public DateTime? PmosEndDate { get; set; }
        /// <summary>
        /// Onboard travel block: id, numeric status with description, short code and background
        /// colour, booking reference, and numeric provider with short code, colour and description;
        /// the Reliever travel members after it repeat the same shape field for field. Wire names
        /// follow these spellings exactly, so renaming any member changes the contract.
        /// </summary>
        [DataMember]
        public string OnboardTravelId { get; set; }
        [DataMember]
        public int? OnboardTravelStatusId { get; set; }
        [DataMember]
        public string OnboardTravelStatusDesc { get; set; }
        [DataMember]
        public string OnboardTravelStausShortCode { get; set; }
        [DataMember]
        public string OnboardTravelStausBgColorCode { get; set; }
        [DataMember]
        public string OnboardTravelBookingRefNo { get; set; }
        [DataMember]
        public int? OnboardTravelProvider { get; set; }
        [DataMember]
        public string OnboardTravelProviderShortCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderColorCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderDesc { get; set; }
        [DataMember]
        public string RelieverTravelId { get; set; }
        [DataMember]
        public int? RelieverTravelStatusId { get; set; }
        [DataMember]
        public string RelieverTravelStatusDesc { get; set; }
        [DataMember]
        public string RelieverTravelStausShortCode { get; set; }
        [DataMember]
        public string RelieverTravelStausBgColorCode { get; set; }
        [DataMember]
        public string RelieverTravelBookingRefNo { get; set; }
        [DataMember]
        public int? RelieverTravelProvider { get; set; }
        [DataMember]
        public string RelieverTravelProviderShortCode { get; set; }
        [DataMember]
        public string RelieverTravelProviderColorCode { get; set; }
        [DataMember]
        public string RelieverTravelProviderDesc { get; set; }
        /// <summary>
        /// Nullable flags, so null (not known) differs from false; the departure, arrival, from and
        /// to members below follow the same onboard and reliever pairing.
        /// </summary>
        [DataMember]
        public bool? IsOnboardCrewHasFlightDetail { get; set; }
        [DataMember]
        public bool? IsRelieverCrewHasFlightDetail { get; set; }
        [DataMember]
        public DateTime? OnboardTravelDepartureDate { get; set; }
        [DataMember]
        public DateTime? OnboardTravelArrivalDate { get; set; }
        [DataMember]
        public string OnboardTravelFrom { get; set; }
        [DataMember]
        public string OnboardTravelTo { get; set; }
        [DataMember]
        public DateTime? RelieverTravelDepartureDate { get; set; }
        [DataMember]
        public DateTime? RelieverTravelArrivalDate { get; set; }
        [DataMember]
        public string RelieverTravelFrom { get; set; }
        [DataMember]
        public string RelieverTravelTo { get; set; }
        /// <summary>
        /// CostCentre, CostCentreId and CostCentreDesc are three independent strings; nothing here
        /// keeps the id and the two texts in step.
        /// </summary>
        [DataMember]
        public string CostCentre { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        [DataMember]
        public string ServiceSubStatusId { get; set; }
        [DataMember]
        public string ServiceSubStatusShortCode { get; set; }
        [DataMember]
        public string ServiceSubStatusDescription { get; set; }
        [DataMember]
        public string CostCentreId { get; set; }
        [DataMember]
        public string CostCentreDesc { get; set; }
        [DataMember]
        public string OnboardCrewEmploymentType { get; set; }
        [DataMember]
        public string RelieverCrewEmploymentType { get; set; }
        [DataMember]
        public DateTime? LineUpDate { get; set; }
        /// <summary>
        /// Reliever checklist block: an id, a status id, and the status description, short code and
        /// colour, all as strings.
        /// </summary>
        [DataMember]
        public string RelieverChecklistId { get; set; }
        [DataMember]
        public string RelieverChecklistStatusId { get; set; }
        [DataMember]
        public string RelieverChecklistStatusDesc { get; set; }
        [DataMember]
        public string RelieverChecklistStatusShortCode { get; set; }
        [DataMember]
        public string RelieverChecklistStatusColorCode { get; set; }
        [DataMember]
        public string RankDuty { get; set; }
        /// <summary>
        /// Status id with short code, description and colour; the promotion and RecTrkng status
        /// groups below repeat the display fields but carry no id.
        /// </summary>
        [DataMember]
        public string NTBRStatusId { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRColorCode { get; set; }
        [DataMember]
        public string RecruitmentCellId { get; set; }
        [DataMember]
        public string PromotionStsShortCode { get; set; }
        [DataMember]
        public string PromotionStsColorCode { get; set; }
        [DataMember]
        public string PromotionStsDesc { get; set; }
        [DataMember]
        public string RecTrkngStsShortCode { get; set; }
        [DataMember]
        public string RecTrkngStsColorCode { get; set; }
        [DataMember]
        public string RecTrkngStsDesc { get; set; }
        [DataMember]
        public string SignOffReason { get; set; }
        [DataMember]
        public string SourceLineupId { get; set; }
        /// <summary>
        /// Plain int count beside a nullable date, so a count of 0 can sit with a null date or,
        /// since nothing links them, with a set one.
        /// </summary>
        [DataMember]
        public int CovidVaccineDocCount { get; set; }
        [DataMember]
        public DateTime? CrewVaccinationDate { get; set; }
        [DataMember]
        public bool IsOnboardCrewContractExpired { get; set; }
        [DataMember]
        public bool IsRelieverCrewContractExpired { get; set; }
        [DataMember]
        public bool IsUserHavePlanningCellAccess { get; set; }
        /// <summary>
        /// Nullable enum, null when not supplied; with DataContractSerializer a value outside
        /// CrewServiceDetailsChangedSource makes serialization or deserialization fail instead of
        /// passing through as a number.
        /// </summary>
        [DataMember]
        public CrewServiceDetailsChangedSource? ServiceDetailChangedSource { get; set; }
        [DataMember]
        public bool CanAccessDisputeStatus { get; set; }
        [DataMember]
        public bool IsUserIsCellManager { get; set; }
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
        [DataMember]
        public bool? IsForwardPlanning { get; set; }
        [DataMember]
        public bool? IsLOCMismatch { get; set; }
        [DataMember]
        public bool? IsOnBoardLOCMismatch { get; set; }
        [DataMember]
        public bool IsOnBoardCrewRankTemporary { get; set; }
        [DataMember]
        public bool IsPromotionExcluded { get; set; }
        [DataMember]
        public bool IsOnboardCrewNewHireToClient { get; set; }
        [DataMember]
        public string RankDepartmentId { get; set; }
        [DataMember]
        public string RankDepartmentName { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankCategoryName { get; set; }
        [DataMember]
        public string RankDepartmentType { get; set; }
        /// <summary>
        /// Same pattern as ContractDays: the number has meaning only with ExtensionUnit, and null
        /// means no value rather than 0.
        /// </summary>
        [DataMember]
        public int? Extension { get; set; }
        [DataMember]
        public string ExtensionUnit { get; set; }
        /// <summary>
        /// Non-nullable, so an absent value reads as 0, which cannot be told from a real status of
        /// 0.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string RelieverServiceId { get; set; }
        [DataMember]
        public string RelieverContractDetailId { get; set; }
        [DataMember]
        public bool IsBerthExpired { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public bool IsBerthDeleted { get; set; }
        /// <summary>
        /// Reads 0 when absent, which puts such rows ahead of any positive sequence number in an
        /// ascending sort.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string CrewContractStatusId { get; set; }
        [DataMember]
        public string RelieverContractStatusId { get; set; }
        [DataMember]
        public string BerthIdPlanned { get; set; }
        [DataMember]
        public string TravelId { get; set; }
        [DataMember]
        public string LOIStatus { get; set; }
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        /// <summary>
        /// TotalTaskCount and CompletedTaskCount are set independently; nothing keeps completed at
        /// or below total, and a progress figure needs a guard for 0 of 0.
        /// </summary>
        [DataMember]
        public int TotalTaskCount { get; set; }
        [DataMember]
        public int CompletedTaskCount { get; set; }
        /// <summary>
        /// Nullable int status, kept apart from the CrewRequirementStatusDescription string further
        /// down; nothing keeps the two in step.
        /// </summary>
        [DataMember]
        public int? CrewRequirementStatus { get; set; }
        [DataMember]
        public string CrewRequirementId { get; set; }
        [DataMember]
        public int? PlanningSearchType { get; set; }
        /// <summary>
        /// Independent counts: no check keeps MandatoryTrainingCount within AllTrainingCount.
        /// </summary>
        [DataMember]
        public int AllTrainingCount { get; set; }
        [DataMember]
        public int MandatoryTrainingCount { get; set; }
        [DataMember]
        public bool IsRecruitmentRequirementCritical { get; set; }
        [DataMember]
        public string TravelBookingRef { get; set; }
        /// <summary>
        /// Hotel, flight and transfer counts for travel; plain ints reading 0 when absent.
        /// </summary>
        [DataMember]
        public int TravelHotelDetailsCount { get; set; }
        [DataMember]
        public int TravelFlightDetailsCount { get; set; }
        [DataMember]
        public int TravelTransferDetailsCount { get; set; }
        /// <summary>
        /// Set independently of the identifier and description strings after it, so those can be
        /// null even when this is true.
        /// </summary>
        [DataMember]
        public bool IsCrewDigitalPresent { get; set; }
        [DataMember]
        public string CrewDigitalIdentifier { get; set; }
        [DataMember]
        public string CrewDigitalDescription { get; set; }
        [DataMember]
        public string CrewDigitalLongDescription { get; set; }
        [DataMember]
        public DateTime? CrewLastLogin { get; set; }
        [DataMember]
        public DateTime? EstReadinessDate { get; set; }
        [DataMember]
        public string CrewCoordinatorName { get; set; }
        /// <summary>
        /// Nullable here, while CrewSearchResult declares RankExperience as a plain int, so the
        /// same name can arrive as null here but only as 0 there.
        /// </summary>
        [DataMember]
        public int? RankExperience { get; set; }
        [DataMember]
        public int? VesselExperience { get; set; }
        [DataMember]
        public int? CompanyExperience { get; set; }
        /// <summary>
        /// The only decimal member; nullable, so an absent value is null rather than 0m.
        /// </summary>
        [DataMember]
        public decimal? ManningFactor { get; set; }
        [DataMember]
        public int? NationalityType { get; set; }
        [DataMember]
        public string BerthAssignmentId { get; set; }
        [DataMember]
        public string BerthAssignmentServiceId { get; set; }
        [DataMember]
        public bool IsOfficerRankCategory { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public string CrewRequirementStatusDescription { get; set; }
        [DataMember]
        public int PlanningHorizonCriticalWeeks { get; set; }
        [DataMember]
        public bool IsRelieverNotRequired { get; set; }
        /// <summary>
        /// Third list member; null unless sent, same as the other two.
        /// </summary>
        [DataMember]
        public List<CRWBerthNationalityMapping> BerthNationalityMappingList { get; set; }
        [DataMember]
        public string GetClone { get; set; }
    }
}

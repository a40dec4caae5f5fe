/*
 * Data contract for the full personal record of one crew member, serialized member by member under
 * each property name. It mixes flat identifier strings, such as NatId, RnkId and CplId, with
 * nested objects for title, nationality, rank, gender, country, marital status, companies, pools
 * and fleet, and nothing here keeps a flat identifier in step with its nested object. Value-type
 * members fall back to false or 0 when absent and nullable ones to null. No member sets Order, so
 * the serializer writes them alphabetically, not in declaration order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPersonalDetailsEntityResponse
    {
        /// <summary>
        /// The class has no constructor or validation, so this and every other member may be null
        /// or default at once.
        /// </summary>
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public int? CpdPlanRestrictType { get; set; }
        [DataMember]
        public string CrwSurname { get; set; }
        [DataMember]
        public string CrwMiddleNames { get; set; }
        [DataMember]
        public string CrwCityBirth { get; set; }
        [DataMember]
        public string CrwOriginCountry { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CtiId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string CrwPid { get; set; }
        [DataMember]
        public string CrwEmployeeNo { get; set; }
        [DataMember]
        public string CrwGender { get; set; }
        [DataMember]
        public string CrwMarStatus { get; set; }
        /// <summary>
        /// CrwExpectedCur and CrwExpectedWageCur are two separate strings beside the decimal
        /// CrwExpectedWage further down; nothing here requires them to agree.
        /// </summary>
        [DataMember]
        public string CrwExpectedCur { get; set; }
        [DataMember]
        public string CrwCrewManagementOff { get; set; }
        [DataMember]
        public string CrwCrewSupplyOffice { get; set; }
        [DataMember]
        public string CrwShipManagementOff { get; set; }
        [DataMember]
        public string CrwEmploymentType { get; set; }
        [DataMember]
        public string CrwEmploymentEntity { get; set; }
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public string CrwEyeColour { get; set; }
        [DataMember]
        public string CrwHairColour { get; set; }
        [DataMember]
        public string RecruitmentTrackingId { get; set; }
        [DataMember]
        public string RecruitmentTrackingMemoNotes { get; set; }
        [DataMember]
        public string AplId { get; set; }
        [DataMember]
        public string CcnId { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public string CdsId { get; set; }
        [DataMember]
        public string CduId { get; set; }
        [DataMember]
        public string CetId { get; set; }
        [DataMember]
        public string CplIdCmp { get; set; }
        [DataMember]
        public string CplIdPlan { get; set; }
        [DataMember]
        public string CplIdPlanPrev { get; set; }
        [DataMember]
        public string CplIdRecruiter { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string CrsId { get; set; }
        [DataMember]
        public string Crw3rdPartyAgent { get; set; }
        [DataMember]
        public string CrwAppraisalRequestedRank { get; set; }
        [DataMember]
        public string CrwBloodGroup { get; set; }
        [DataMember]
        public string CrwComplexion { get; set; }
        [DataMember]
        public string CrwDefDurationUnit { get; set; }
        [DataMember]
        public string CrwEducBackGrd { get; set; }
        [DataMember]
        public string CrwEmailAdd { get; set; }
        [DataMember]
        public string CrwEmployerId { get; set; }
        [DataMember]
        public string CrwExpectedWageCur { get; set; }
        [DataMember]
        public string CrwFaxNo { get; set; }
        [DataMember]
        public string CrwIntPool { get; set; }
        [DataMember]
        public string CrwMedComm { get; set; }
        [DataMember]
        public string CrwMobileNo { get; set; }
        [DataMember]
        public string CrwNearAirport { get; set; }
        [DataMember]
        public string CrwNearRailwayStation { get; set; }
        [DataMember]
        public string CrwNextVesId { get; set; }
        [DataMember]
        public string CrwOldId { get; set; }
        [DataMember]
        public string CrwOwnerPool { get; set; }
        [DataMember]
        public string CrwOwnerPoolPrev { get; set; }
        [DataMember]
        public string CrwPatriarchName { get; set; }
        [DataMember]
        public string CrwPatronym { get; set; }
        [DataMember]
        public string CrwPidOld { get; set; }
        [DataMember]
        public string CrwRequestedRank { get; set; }
        [DataMember]
        public string CrwSecondedOffice { get; set; }
        [DataMember]
        public string CrwShoeWidth { get; set; }
        [DataMember]
        public string CrwSocialSecNo { get; set; }
        [DataMember]
        public string CrwSocSecOrig { get; set; }
        [DataMember]
        public string CrwSourceId { get; set; }
        [DataMember]
        public string CrwSourceSystem { get; set; }
        [DataMember]
        public string CrwSpecSkills { get; set; }
        [DataMember]
        public string CrwTaxNo { get; set; }
        [DataMember]
        public string CrwTaxNoOrig { get; set; }
        [DataMember]
        public string CrwTelephone1 { get; set; }
        [DataMember]
        public string CrwTelephone2 { get; set; }
        [DataMember]
        public string CrwTelephone3 { get; set; }
        [DataMember]
        public string CrwTelephone4 { get; set; }
        [DataMember]
        public string CrwTrainingManager { get; set; }
        [DataMember]
        public string CrwWageType { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string PopId { get; set; }
        [DataMember]
        public string RecruiterId { get; set; }
        [DataMember]
        public string RetId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RnkIdForPromotion { get; set; }
        [DataMember]
        public string RecruitmentTmtId { get; set; }
        /// <summary>
        /// Nested contracts start here; each is null unless supplied and is serialized as its own
        /// child contract.
        /// </summary>
        [DataMember]
        public TitleDetails Title { get; set; }
        [DataMember]
        public NextOfKinNationalityDetails Nationality { get; set; }
        /// <summary>
        /// CrewRank and CrewRankForPromotion share the CrewRankDetails type but are separate
        /// members, held alongside the separate RnkId and RnkIdForPromotion strings.
        /// </summary>
        [DataMember]
        public CrewRankDetails CrewRank { get; set; }
        /// <summary>
        /// CrewGenderDetails declares no members, so Gender carries only whether an object is
        /// present.
        /// </summary>
        [DataMember]
        public CrewGenderDetails Gender { get; set; }
        [DataMember]
        public CrewRankDetails CrewRankForPromotion { get; set; }
        [DataMember]
        public CountryDetails Country1 { get; set; }
        [DataMember]
        public MaritalStatusDetails MaritalStatu { get; set; }
        /// <summary>
        /// Company through Company3 and the three Company-prefixed members below all use
        /// CompanyDetailsEntity; only the member name tells them apart on the wire.
        /// </summary>
        [DataMember]
        public CompanyDetailsEntity Company { get; set; }
        [DataMember]
        public CompanyDetailsEntity Company1 { get; set; }
        [DataMember]
        public CompanyDetailsEntity Company2 { get; set; }
        [DataMember]
        public CompanyDetailsEntity Company3 { get; set; }
        /// <summary>
        /// The trailing underscores are part of the names, so CrewPool, CrewPool_, CrewPool__ and
        /// CrewPool___ are four distinct members; renaming any one changes the serialized contract.
        /// </summary>
        [DataMember]
        public CrewPoolEntityDetails CrewPool { get; set; }
        [DataMember]
        public CrewPoolEntityDetails CrewPool_ { get; set; }
        [DataMember]
        public CrewPoolEntityDetails CrewPool__ { get; set; }
        [DataMember]
        public CrewPoolEntityDetails CrewPool___ { get; set; }
        [DataMember]
        public FleetDetails Fleet { get; set; }
        [DataMember]
        public CompanyDetailsEntity CompanyCoordinatingOffice { get; set; }
        [DataMember]
        public CompanyDetailsEntity CompanyDirectEmployment { get; set; }
        [DataMember]
        public CompanyDetailsEntity CompanyThirdPartyAgent { get; set; }
        /// <summary>
        /// decimal keeps base-10 values exactly, so a figure such as 1234.56 round-trips without
        /// binary rounding; null means no value.
        /// </summary>
        [DataMember]
        public decimal? CrwPreferenceFactor { get; set; }
        [DataMember]
        public decimal? CrwExpectedWage { get; set; }
        /// <summary>
        /// CrwHeight, CrwWeight, CrwShoeSize and CrwBoilerSuit, like the other size and measure
        /// fields below, are nullable ints, so 0 and unset stay distinct and fractional sizes
        /// cannot be held.
        /// </summary>
        [DataMember]
        public int? CrwHeight { get; set; }
        [DataMember]
        public int? CrwWeight { get; set; }
        [DataMember]
        public int? CrwShoeSize { get; set; }
        [DataMember]
        public int? CrwBoilerSuit { get; set; }
        /// <summary>
        /// A plain bool, like CrwAlcPol, CrwAlien, CrwCancelled, CrwMedHistory, CrwOwnerSeafarer,
        /// CrwPayThroughSystem, CrwRestricted and IsOverrideValidation; these read as false
        /// whenever a payload omits them.
        /// </summary>
        [DataMember]
        public bool IsRemoveFromPool { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public int? RecruitmentStatusId { get; set; }
        /// <summary>
        /// Stored as its own nullable int; nothing in this class computes it from CrwDob, so the
        /// two can differ.
        /// </summary>
        [DataMember]
        public int? CrwAge { get; set; }
        [DataMember]
        public bool CrwAlcPol { get; set; }
        [DataMember]
        public DateTime? CrwAlcPolSignDate { get; set; }
        [DataMember]
        public bool CrwAlien { get; set; }
        [DataMember]
        public bool CrwCancelled { get; set; }
        [DataMember]
        public int? CrwCapSize { get; set; }
        [DataMember]
        public int? CrwChestMeasure { get; set; }
        [DataMember]
        public int? CrwCollarSize { get; set; }
        /// <summary>
        /// CrwDateLeftCompany and CrwDateRejoinedCompany are independent nullable dates; no order
        /// between them is checked here.
        /// </summary>
        [DataMember]
        public DateTime? CrwDateLeftCompany { get; set; }
        [DataMember]
        public DateTime? CrwDateRejoinedCompany { get; set; }
        [DataMember]
        public int? CrwDefDuration { get; set; }
        [DataMember]
        public DateTime? CrwDob { get; set; }
        [DataMember]
        public int? CrwFinancialCode { get; set; }
        [DataMember]
        public int? CrwInsideLeg { get; set; }
        [DataMember]
        public DateTime? CrwJoinedDate { get; set; }
        [DataMember]
        public DateTime? CrwLastContacted { get; set; }
        [DataMember]
        public DateTime? CrwLastOfficeVisit { get; set; }
        /// <summary>
        /// The Last-prefixed planning members sit beside CrwPlanningRestricted and
        /// CpdPlanRestrictType but are separate values set independently.
        /// </summary>
        [DataMember]
        public bool? CrwLastPlanningRestricted { get; set; }
        [DataMember]
        public int? CrwLastPlanRestrictType { get; set; }
        [DataMember]
        public bool CrwMedHistory { get; set; }
        [DataMember]
        public int? CrwNid { get; set; }
        [DataMember]
        public bool CrwOwnerSeafarer { get; set; }
        [DataMember]
        public DateTime? CrwOwnerStartDate { get; set; }
        [DataMember]
        public bool CrwPayThroughSystem { get; set; }
        /// <summary>
        /// Nullable, so unlike CrwRestricted it can be left null as well as true or false.
        /// </summary>
        [DataMember]
        public bool? CrwPlanningRestricted { get; set; }
        [DataMember]
        public bool? CrwReadyForPromotion { get; set; }
        [DataMember]
        public bool CrwRestricted { get; set; }
        [DataMember]
        public DateTime? CrwSeniorityDate { get; set; }
        [DataMember]
        public int? CrwSweaterSize { get; set; }
        [DataMember]
        public int? CrwWaistMeasure { get; set; }
        /// <summary>
        /// Plain bool, false unless set; because members are ordered by name when no Order is
        /// given, its place at the end of the class does not set its place in the output.
        /// </summary>
        [DataMember]
        public bool IsOverrideValidation { get; set; }
    }
}

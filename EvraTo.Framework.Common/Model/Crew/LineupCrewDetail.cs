/*
 * Describes one crew slot in a line-up as a flat, serializable record. It covers the onboard crew
 * member and their reliever, each with identity, rank and travel (status, provider, booking
 * reference, dates, route and cost). It also carries contract, office, checklist and off-signer
 * reliever details, along with counts and flags. Onboard and reliever travel fields come in
 * parallel sets whose names differ only by prefix. Each member is a DataMember with no explicit
 * name or order, so renaming a property changes its serialized name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class LineupCrewDetail
    {
        /// <summary>
        /// SourceLineupId is held apart from LineupId further down, so a record can name a source
        /// line-up that differs from its own.
        /// </summary>
        [DataMember]
        public string SourceLineupId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        /// <summary>
        /// CrewSignOn and CrewDueRelief are nullable, so a slot with no sign-on or due-relief date
        /// carries null.
        /// </summary>
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// The reliever's id, PCN and name parts sit beside the onboard crew member's, so one
        /// record describes both people in the slot.
        /// </summary>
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
        public string VesselId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        /// <summary>
        /// ContractDays is a nullable int read together with the string ContractLengthUnits. Null
        /// means no length is held, which differs from a length of 0.
        /// </summary>
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string CrewGender { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankCategoryName { get; set; }
        [DataMember]
        public string RankDepartmentType { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public string CrewContractStatusId { get; set; }
        [DataMember]
        public string TravelId { get; set; }
        [DataMember]
        public string TravelBookingRef { get; set; }
        [DataMember]
        public string CrewDigitalIdentifier { get; set; }
        [DataMember]
        public string CrewDigitalDescription { get; set; }
        [DataMember]
        public string CrewDigitalLongDescription { get; set; }
        [DataMember]
        public DateTime? EstReadinessDate { get; set; }
        [DataMember]
        public string CrewCoordinatorName { get; set; }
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
        /// Unlike the document counts near the end, such as PassportCount, this count is nullable.
        /// Here, null and zero are different values.
        /// </summary>
        [DataMember]
        public int? CrewLineupDocCount { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string RelieverOwnerPoolId { get; set; }
        [DataMember]
        public string JsaJobDetailId { get; set; }
        [DataMember]
        public string JsaJobDetailName { get; set; }
        /// <summary>
        /// One status is spread over four fields: id, description, short code and colour code. The
        /// same pattern of id or code, description, short code and colour repeats below for travel
        /// status, travel provider and reliever checklist status.
        /// </summary>
        [DataMember]
        public string TORVALIXStatusId { get; set; }
        [DataMember]
        public string TORVALIXStatusDescription { get; set; }
        [DataMember]
        public string TorvalixStatusShortCode { get; set; }
        [DataMember]
        public string TorvalixStatusColorCode { get; set; }
        /// <summary>
        /// The Pmos start and end dates are both nullable, so either can be missing on its own.
        /// </summary>
        [DataMember]
        public DateTime? PmosDate { get; set; }
        [DataMember]
        public DateTime? PmosEndDate { get; set; }
        [DataMember]
        public string OnboardTravelId { get; set; }
        /// <summary>
        /// This status is a nullable int. For comparison, ETravelStatus gives Confirmed the value
        /// 30 and AwaitingConfirmation 31, because a member without a value takes the one after the
        /// previous member.
        /// </summary>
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
        /// <summary>
        /// The provider is a nullable int code; its short code, colour code and description travel
        /// beside it as strings.
        /// </summary>
        [DataMember]
        public int? OnboardTravelProvider { get; set; }
        [DataMember]
        public string OnboardTravelProviderShortCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderColorCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderDesc { get; set; }
        /// <summary>
        /// The reliever travel block mirrors the onboard block field for field, from the travel id
        /// through to the provider description.
        /// </summary>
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
        /// These flags are nullable, so null means no answer is held, which is not the same as
        /// false.
        /// </summary>
        [DataMember]
        public bool? IsOnboardCrewHasFlightDetail { get; set; }
        [DataMember]
        public bool? IsRelieverCrewHasFlightDetail { get; set; }
        /// <summary>
        /// Each side has departure and arrival dates, both nullable, plus from and to strings for
        /// its route.
        /// </summary>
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
        /// Checklist fields exist only for the reliever and have no onboard counterpart in this
        /// record.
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
        /// <summary>
        /// Each side's cost is a nullable decimal with its currency in a separate string, so the
        /// two must be read together. TravelCostInUSD further down holds a figure already in USD.
        /// </summary>
        [DataMember]
        public decimal? OnboardTravelCost { get; set; }
        [DataMember]
        public string OnboardTravelCostCurrency { get; set; }
        [DataMember]
        public decimal? RelieverTravelCost { get; set; }
        [DataMember]
        public string RelieverTravelCostCurrency { get; set; }
        [DataMember]
        public string OnboardSignOffReason { get; set; }
        /// <summary>
        /// BerthPlannedCount is nullable, so null and zero are different here.
        /// </summary>
        [DataMember]
        public int? BerthPlannedCount { get; set; }
        /// <summary>
        /// This second reliever block holds planning status, sign-on, rank, crew id, name parts and
        /// service id. It is kept apart from the Reliever-prefixed fields above, so the two sets
        /// can name different people.
        /// </summary>
        [DataMember]
        public string OffsignerRelieverPlanningStatusId { get; set; }
        [DataMember]
        public DateTime? OffsignerRelieverRelieverCrewSignOn { get; set; }
        [DataMember]
        public string OffsignerRelieverRank { get; set; }
        [DataMember]
        public string OffsignerRelieverCrewId { get; set; }
        [DataMember]
        public string OffsignerRelieverSurname { get; set; }
        [DataMember]
        public string OffsignerRelieverMiddleName { get; set; }
        [DataMember]
        public string OffsignerRelieverForename { get; set; }
        [DataMember]
        public string OffsignerRelieverServiceId { get; set; }
        [DataMember]
        public string ResponsibleForTravel { get; set; }
        [DataMember]
        public string AirportCodeId { get; set; }
        [DataMember]
        public string AirportCodeDesc { get; set; }
        [DataMember]
        public string PrimaryMobile { get; set; }
        [DataMember]
        public string PrimaryEmail { get; set; }
        /// <summary>
        /// The target costs for each side are nullable decimals and have no currency field of their
        /// own.
        /// </summary>
        [DataMember]
        public decimal? OffSignerTargetCost { get; set; }
        [DataMember]
        public decimal? OnSignerTargetCost { get; set; }
        [DataMember]
        public decimal? TravelCostInUSD { get; set; }
        /// <summary>
        /// These are who-and-when pairs for creating and for accepting the travel; the times are
        /// nullable and the names are strings.
        /// </summary>
        [DataMember]
        public DateTime? TravelCreatedOn { get; set; }
        [DataMember]
        public string TravelCreatedBy { get; set; }
        [DataMember]
        public DateTime? TravelAcceptedOn { get; set; }
        [DataMember]
        public string TravelAcceptedBy { get; set; }
        [DataMember]
        public string TravelPIC { get; set; }
        /// <summary>
        /// From here on, the counts are plain ints, so a count missing from input reads as 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int PassportCount { get; set; }
        [DataMember]
        public int SeamanBookCount { get; set; }
        [DataMember]
        public int MedicalCertificateCount { get; set; }
        [DataMember]
        public int RankSequenceNumber { get; set; }
        /// <summary>
        /// A completion ratio divides CompletedTaskCount by TotalTaskCount, for example 3 of 4
        /// gives 0.75. TotalTaskCount is 0 when absent, so the ratio needs a guard before dividing.
        /// </summary>
        [DataMember]
        public int TotalTaskCount { get; set; }
        [DataMember]
        public int CompletedTaskCount { get; set; }
        /// <summary>
        /// Hotel, flight and transfer bookings are counted separately, each defaulting to 0.
        /// </summary>
        [DataMember]
        public int TravelHotelDetailsCount { get; set; }
        [DataMember]
        public int TravelFlightDetailsCount { get; set; }
        [DataMember]
        public int TravelTransferDetailsCount { get; set; }
        /// <summary>
        /// The non-nullable booleans from here on default to false when omitted, so false also
        /// covers a value that was never set.
        /// </summary>
        [DataMember]
        public bool IsCrewDigitalPresent { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        /// <summary>
        /// Four separate TPA flags cover the onboard crew member, the crew employment type, the
        /// reliever and the current user.
        /// </summary>
        [DataMember]
        public bool IsOnboardCrewTPA { get; set; }
        [DataMember]
        public bool IsCrewEmpTypeTPA { get; set; }
        [DataMember]
        public bool IsRelieverTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        /// <summary>
        /// AgreedPolicyCount is read against TotalPolicyCount, for example 2 of 5 policies agreed;
        /// both default to 0.
        /// </summary>
        [DataMember]
        public int AgreedPolicyCount { get; set; }
        [DataMember]
        public int TotalPolicyCount { get; set; }
        /// <summary>
        /// US and Schengen visas are counted separately as plain ints.
        /// </summary>
        [DataMember]
        public int USAVisaCount { get; set; }
        [DataMember]
        public int SchengenVisaCount { get; set; }
        [DataMember]
        public bool IsOnBoardPermanentContract { get; set; }
        [DataMember]
        public bool IsUserHavePlanningCellAccess { get; set; }
        [DataMember]
        public bool HasLoungeAccess { get; set; }
        /// <summary>
        /// IsOnsigner and IsOffsigner are independent bools, so both or neither may be set.
        /// </summary>
        [DataMember]
        public bool IsOnsigner { get; set; }
        [DataMember]
        public bool IsOffsigner { get; set; }
    }
}

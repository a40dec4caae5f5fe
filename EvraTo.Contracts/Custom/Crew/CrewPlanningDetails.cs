/*
 * Describes one crew member's planned assignment to a vessel as a flat data contract. It covers
 * the crew member and contact details, the contract, mobilisation, release and acknowledgement,
 * the checklist status, the line-up, onboard travel, and memo counts. Each workflow step carries
 * who acted (often as both an id and a name) and when, as separate members. Related values such as
 * ids with their descriptions or amounts with their currencies are never linked or checked here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPlanningDetails
    {
        /// <summary>
        /// Vessel id and name travel side by side, and nothing here keeps them consistent.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string AssignmentId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewAssignedStatusId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        /// <summary>
        /// Nullable dates read null when absent, so an unset date is distinct from
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? NANExpiryDate { get; set; }
        /// <summary>
        /// The length is a number with a separate unit string, so 6 with one unit is kept as given
        /// and never converted.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedSignOnDate { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string CrewEmailId { get; set; }
        [DataMember]
        public string CrewPhoneNumber { get; set; }
        [DataMember]
        public string CrewMobileNumber { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Nullable, so null (not supplied) differs from 0 due days.
        /// </summary>
        [DataMember]
        public int? NoOfDueDays { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public int? NANAwaitingType { get; set; }
        [DataMember]
        public string PlanningHorizonLevel { get; set; }
        /// <summary>
        /// Created and updated audit values come as name and timestamp pairs, each nullable or free
        /// text, with no ordering enforced between them.
        /// </summary>
        [DataMember]
        public string ContractCreatedBy { get; set; }
        [DataMember]
        public DateTime? ContractCreatedOn { get; set; }
        [DataMember]
        public string ContractUpdatedBy { get; set; }
        [DataMember]
        public DateTime? ContractUpdatedOn { get; set; }
        [DataMember]
        public string ContractSigningManager { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolManager { get; set; }
        [DataMember]
        public DateTime? CrewAssignedStatusDate { get; set; }
        [DataMember]
        public string LineUpName { get; set; }
        [DataMember]
        public DateTime? NANResponseDate { get; set; }
        [DataMember]
        public string ExtId { get; set; }
        /// <summary>
        /// Each actor appears as an id and a display name in two members, and nothing keeps the
        /// pair in step.
        /// </summary>
        [DataMember]
        public string MobilisedById { get; set; }
        [DataMember]
        public string MobilisedBy { get; set; }
        [DataMember]
        public string MobilisationAcceptedById { get; set; }
        [DataMember]
        public string MobilisationAcceptedBy { get; set; }
        [DataMember]
        public DateTime? MobilisationAcceptedOn { get; set; }
        [DataMember]
        public DateTime? EstimatedReadiness { get; set; }
        [DataMember]
        public string CrewCoordinatorName { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public string NANAcceptedBy { get; set; }
        [DataMember]
        public DateTime? CrewReadyOn { get; set; }
        /// <summary>
        /// The release step keeps its actor, time, reason note and sub-status as independent
        /// members, so any subset can be present.
        /// </summary>
        [DataMember]
        public string ReleasedById { get; set; }
        [DataMember]
        public string ReleasedBy { get; set; }
        [DataMember]
        public DateTime? ReleasedOn { get; set; }
        [DataMember]
        public string ReleasedReasonNote { get; set; }
        [DataMember]
        public string ReleasedSubStatus { get; set; }
        [DataMember]
        public string AcknowledgeById { get; set; }
        [DataMember]
        public string AcknowledgeBy { get; set; }
        [DataMember]
        public DateTime? AcknowledgeOn { get; set; }
        /// <summary>
        /// Three states: true, false, or null when no acknowledgement state was supplied, separate
        /// from the AcknowledgeOn timestamp.
        /// </summary>
        [DataMember]
        public bool? IsAcknowledge { get; set; }
        [DataMember]
        public string CphId { get; set; }
        [DataMember]
        public string CrewContractId { get; set; }
        [DataMember]
        public string CrewWageId { get; set; }
        [DataMember]
        public string CrewWageName { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        /// <summary>
        /// The checklist id and its status id, description, short code and color code are
        /// independent strings.
        /// </summary>
        [DataMember]
        public string ChecklistId { get; set; }
        [DataMember]
        public string ChecklistStatusId { get; set; }
        [DataMember]
        public string ChecklistStatusDesc { get; set; }
        [DataMember]
        public string ChecklistStatusShortCode { get; set; }
        [DataMember]
        public string ChecklistStatusColorCode { get; set; }
        [DataMember]
        public string LineUpId { get; set; }
        [DataMember]
        public DateTime? LineupDate { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string TravelBookingRef { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public DateTime? RelieverTravelDepartureDate { get; set; }
        /// <summary>
        /// A preformatted string, so it is shown as sent and is not parsed as a time here.
        /// </summary>
        [DataMember]
        public string OnboardTravelTimeFormatted { get; set; }
        /// <summary>
        /// The airport codes and their description are separate strings with no link enforced
        /// between them.
        /// </summary>
        [DataMember]
        public string OnboardAirportCodes { get; set; }
        [DataMember]
        public string OnboardAirportCodesDesc { get; set; }
        [DataMember]
        public string OnBoardTravelStatusDescription { get; set; }
        [DataMember]
        public string OnBoardTravelStatusShortCode { get; set; }
        [DataMember]
        public string OnboardTravelStausBgColorCode { get; set; }
        /// <summary>
        /// Nullable provider id, sent alongside its description, color and short code.
        /// </summary>
        [DataMember]
        public int? OnboardTravelProviderId { get; set; }
        [DataMember]
        public string OnboardTravelProviderDesc { get; set; }
        [DataMember]
        public string OnboardTravelProviderColorCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderShortCode { get; set; }
        [DataMember]
        public string TriFrom { get; set; }
        [DataMember]
        public string TriTo { get; set; }
        [DataMember]
        public int? OnboardStatusId { get; set; }
        [DataMember]
        public string TriId { get; set; }
        [DataMember]
        public bool? IsBerthExpired { get; set; }
        /// <summary>
        /// The memo counts are independent nullable ints. For example, 5 total with 2 unread is
        /// carried as is, and nothing checks that unread stays within total.
        /// </summary>
        [DataMember]
        public int? TotalMemoCount { get; set; }
        [DataMember]
        public int? UnreadMemoCount { get; set; }
        [DataMember]
        public string ContractStatusDesc { get; set; }
        [DataMember]
        public int? ContractCurrentVersion { get; set; }
        /// <summary>
        /// The cost and its currency are separate members, so a cost may arrive without a currency.
        /// </summary>
        [DataMember]
        public decimal? OnboardTravelCost { get; set; }
        [DataMember]
        public string OnboardTravelCostCurrency { get; set; }
        [DataMember]
        public string CrwOwnerPool { get; set; }
        [DataMember]
        public string CrwEmploymentType { get; set; }
        [DataMember]
        public string CrwEmploymentEntity { get; set; }
        [DataMember]
        public string MobilisationNotes { get; set; }
        /// <summary>
        /// These closing flags and ServiceActiveStatusId are non-nullable, so each reads false or 0
        /// when left out of the message.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public bool IsContractTypePermanent { get; set; }
        [DataMember]
        public bool IsOnboardCrewHasFlightDetails { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public bool IsContractSigned { get; set; }
    }
}

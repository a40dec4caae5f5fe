/*
 * Serializable preview of one crew member: names and title, nationality, rank and budgeted rank,
 * contact details, employment, office and cell, planning and promotion status, current service and
 * vessel, cost centre, fleet and seniority dates. All members are plain auto-properties, so id and
 * description pairs such as RankId and Rank are not kept in step here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    /// <summary>
    /// No DataMember sets Order, so DataContractSerializer writes and expects members
    /// alphabetically rather than in declaration order.
    /// </summary>
    [DataContract]
    public class CrewPreview
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string CrewCell { get; set; }
        [DataMember]
        public string ClientPool { get; set; }
        /// <summary>
        /// A nullable bool here, while CrewSearchResult carries IsOwnerSeafarer as a plain bool, so
        /// "not supplied" survives here but reads as false there.
        /// </summary>
        [DataMember]
        public bool? OwnerSeafarer { get; set; }
        [DataMember]
        public string ThirdPartyAgentId { get; set; }
        [DataMember]
        public string ThirdPartyAgent { get; set; }
        [DataMember]
        public bool? PayThroughSystem { get; set; }
        /// <summary>
        /// DirectEmploymentId and DirectEmployment are strings here, while
        /// CrewSearchResult.DirectEmployment is a bool; the shared name does not mean a shared
        /// type.
        /// </summary>
        [DataMember]
        public string DirectEmploymentId { get; set; }
        [DataMember]
        public string DirectEmployment { get; set; }
        [DataMember]
        public string NTBRStatus { get; set; }
        /// <summary>
        /// CrewEmailId and CrewPrimaryEmailId are separate members and nothing here reconciles
        /// them.
        /// </summary>
        [DataMember]
        public string CrewEmailId { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string CrewFriendlyStatus { get; set; }
        [DataMember]
        public DateTime? ActiveServiceStartDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewPrimaryMobileNumber { get; set; }
        [DataMember]
        public string CrewPrimaryEmailId { get; set; }
        /// <summary>
        /// CountryTelexPrefix and PhoneTelexPrefix are separate strings; nothing here combines them
        /// with the phone numbers.
        /// </summary>
        [DataMember]
        public string CountryTelexPrefix { get; set; }
        [DataMember]
        public string EmploymentType { get; set; }
        [DataMember]
        public string CrewCoordinatingOffice { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string CrewOffice { get; set; }
        [DataMember]
        public string CrewPrimaryPhoneNumber { get; set; }
        [DataMember]
        public string PlaceOfBirth { get; set; }
        [DataMember]
        public string PhoneTelexPrefix { get; set; }
        [DataMember]
        public string APIClientUserId { get; set; }
        /// <summary>
        /// Nullable int, so any integer passes without a range check and null means not supplied.
        /// </summary>
        [DataMember]
        public int? PlanningRestrictedStatusId { get; set; }
        [DataMember]
        public bool? ReadyForPromotion { get; set; }
        [DataMember]
        public string PromotableToRank { get; set; }
        [DataMember]
        public DateTime? SOPSignedDate { get; set; }
        [DataMember]
        public string SeamanBook { get; set; }
        [DataMember]
        public DateTime? CurrentSeniority { get; set; }
        [DataMember]
        public DateTime? CompanySeniorityDate { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? PreferredOnboard { get; set; }
        /// <summary>
        /// Read together with LengthofContractUnit, whose wire name uses a lower-case "of" unlike
        /// this member.
        /// </summary>
        [DataMember]
        public int? LengthOfContract { get; set; }
        [DataMember]
        public string LengthofContractUnit { get; set; }
        [DataMember]
        public string IndosCertificateNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string BudgetedRankId { get; set; }
        [DataMember]
        public string BudgetedRank { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        [DataMember]
        public string CostCenter { get; set; }
        [DataMember]
        public string CrewEmployeeId { get; set; }
        [DataMember]
        public string CostCenterId { get; set; }
        [DataMember]
        public string CostCenterDesc { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string CrewPromotionHeaderId { get; set; }
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
        [DataMember]
        public string RecruitmentTrackingId { get; set; }
        [DataMember]
        public string SetExternalRecordId { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other dates here: an omitted value reads as DateTime.MinValue,
        /// so an age worked out from it comes out around two thousand years; treat MinValue as
        /// missing.
        /// </summary>
        [DataMember]
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// Plain bool, false when absent.
        /// </summary>
        [DataMember]
        public bool IsForceMedicalDisplay { get; set; }
    }
}

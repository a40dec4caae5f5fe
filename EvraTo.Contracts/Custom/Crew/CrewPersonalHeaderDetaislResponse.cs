/*
 * Carries the header facts about one crew member as a flat data contract: identity, contact
 * details, rank, service, promotion state, flags and availability. Most lookups arrive as an id
 * plus a description, short code or color code. Nothing here resolves one from the other or checks
 * that they match, so every value is taken exactly as the sender filled it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPersonalHeaderDetaislResponse
    {
        /// <summary>
        /// Plain bool, so it reads false when missing from the message.
        /// </summary>
        [DataMember]
        public bool IsForceMedicalDisplay { get; set; }
        /// <summary>
        /// Nullable date, so null means no availability date is recorded, which is distinct from
        /// any real date.
        /// </summary>
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        /// <summary>
        /// Three states: true, false, or null when not supplied.
        /// </summary>
        [DataMember]
        public bool? CanIsEstimated { get; set; }
        [DataMember]
        public string CompatibleCrewName { get; set; }
        [DataMember]
        public string CompatibleCrewPcn { get; set; }
        [DataMember]
        public string CostCenterDesc { get; set; }
        [DataMember]
        public string CrewAvailabilityNotificationId { get; set; }
        [DataMember]
        public string CrewCityBirth { get; set; }
        [DataMember]
        public DateTime? CrewDob { get; set; }
        [DataMember]
        public string CrewEmployeeNo { get; set; }
        [DataMember]
        public string CrewEmploymentType { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        /// <summary>
        /// Nullable int, so an unset global id stays null instead of becoming 0.
        /// </summary>
        [DataMember]
        public int? CrewGlobalId { get; set; }
        [DataMember]
        public string CrewManagementOff { get; set; }
        [DataMember]
        public string CrewMiddleNames { get; set; }
        [DataMember]
        public string CrewMobCellDesc { get; set; }
        [DataMember]
        public string CrewNationalityDesc { get; set; }
        [DataMember]
        public string CrewOwnerPoolDesc { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string CrewPermanentContractId { get; set; }
        /// <summary>
        /// Nullable int whose values are not interpreted here. Null means no restriction type was
        /// supplied.
        /// </summary>
        [DataMember]
        public int? CrewPlanRestrictType { get; set; }
        [DataMember]
        public string CrewPrimaryMobileNumber { get; set; }
        [DataMember]
        public string CrewPromotionExcludedRemarks { get; set; }
        /// <summary>
        /// The promotion group is carried as separate values: the header id, the next assessment
        /// date, the status description and color, and the exclusion flag with its remarks. Nothing
        /// here checks that they agree.
        /// </summary>
        [DataMember]
        public string CrewPromotionHeaderId { get; set; }
        [DataMember]
        public DateTime? CrewPromotionNextAssesment { get; set; }
        [DataMember]
        public string CrewPromotionStatusColor { get; set; }
        [DataMember]
        public string CrewPromotionStatusDesc { get; set; }
        [DataMember]
        public string CrewRecruitmentTrackingId { get; set; }
        [DataMember]
        public DateTime? CrewSeniorityDate { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrsId { get; set; }
        [DataMember]
        public DateTime? DataConsentDate { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string IndosCertificateNumber { get; set; }
        /// <summary>
        /// The Is… flags are plain bools, so each one reads false when the sender leaves it out. A
        /// missing flag therefore looks the same as a false one.
        /// </summary>
        [DataMember]
        public bool IsCrewCompatibleIconVisible { get; set; }
        [DataMember]
        public bool IsCrewMobileUser { get; set; }
        [DataMember]
        public bool IsCrewPartiallyVaccinated { get; set; }
        [DataMember]
        public bool IsCrewPrimaryAddressPresent { get; set; }
        [DataMember]
        public bool IsCrewPromotionExcluded { get; set; }
        [DataMember]
        public bool IsCrewVaccineDetailsPresent { get; set; }
        [DataMember]
        public bool IsDeregistered { get; set; }
        [DataMember]
        public bool IsPlanningApplicable { get; set; }
        [DataMember]
        public string JobCode { get; set; }
        /// <summary>
        /// The contract length is a number with a separate unit string. Nothing here converts
        /// between units, so 6 with one unit and 180 with another are stored as given.
        /// </summary>
        [DataMember]
        public int? LengthOfContract { get; set; }
        [DataMember]
        public string LengthOfContractUnit { get; set; }
        [DataMember]
        public string MovementTypeDesc { get; set; }
        /// <summary>
        /// Id, short code, description and color code of the same status travel as four independent
        /// strings.
        /// </summary>
        [DataMember]
        public string NTBRColorCode { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRStatusId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string PersonalRankDesc { get; set; }
        [DataMember]
        public string PersonalRankShortCode { get; set; }
        [DataMember]
        public DateTime? PreferredOnboard { get; set; }
        /// <summary>
        /// The email has both a value and an id. The mobile number appears here and again as
        /// CrewPrimaryMobileNumber above, and nothing here links the copies.
        /// </summary>
        [DataMember]
        public string PrimaryEmail { get; set; }
        [DataMember]
        public string PrimaryEmailId { get; set; }
        [DataMember]
        public string PrimaryMobile { get; set; }
        [DataMember]
        public string PromotableToRank { get; set; }
        [DataMember]
        public DateTime? SOPSignedDate { get; set; }
        [DataMember]
        public string STSId { get; set; }
        [DataMember]
        public string SeamanBook { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        /// <summary>
        /// Nullable count, so null (not supplied) stays distinct from 0 active benefits.
        /// </summary>
        [DataMember]
        public int? TotalActiveBenefits { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

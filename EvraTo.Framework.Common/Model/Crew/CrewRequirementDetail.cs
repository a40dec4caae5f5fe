/*
 * Carries one crew requirement for a vessel berth, combining rank, nationality, contract,
 * recruitment memo, status and vessel values into one serializable record. Nationality appears in
 * three shapes: the string CrewNationalities, the untyped Nationalities list, and a single
 * NationalityId with its description. Plain int fields default to 0 and plain bools to false when
 * absent, while the int?, bool? and DateTime? fields can carry null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewRequirementDetail
    {
        [DataMember]
        public string CrewNationalities { get; set; }
        [DataMember]
        public string AdditionalBenefits { get; set; }
        [DataMember]
        public string AdditionalLanguageRequirement { get; set; }
        [DataMember]
        public string AssignedRecruiter { get; set; }
        [DataMember]
        public string BackgroundColorCode { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public int BerthPlannedRecords { get; set; }
        [DataMember]
        public string CMPCellDesc { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        /// <summary>
        /// ContractLengthValue is read together with the string ContractLengthUnit, because the
        /// number alone does not say which unit applies.
        /// </summary>
        [DataMember]
        public int ContractLengthValue { get; set; }
        [DataMember]
        public string ContractTypeDescription { get; set; }
        [DataMember]
        public int? ContractTypeId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public int CrewRequirementCount { get; set; }
        /// <summary>
        /// A nullable bool, so a requirement can be marked critical, not critical, or left unset.
        /// </summary>
        [DataMember]
        public bool? CriticalRequirement { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        /// <summary>
        /// Unlike the DateTime? fields around it, the needed date is held as a string, so it passes
        /// through without any date parsing or validation.
        /// </summary>
        [DataMember]
        public string ExactDateNeeded { get; set; }
        [DataMember]
        public string GenTypeDesc { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public DateTime? LastEndorsedDate { get; set; }
        [DataMember]
        public string LastRecruitmentMemoDesc { get; set; }
        /// <summary>
        /// The elements are typed as object, so the serializer must know the concrete non-primitive
        /// element types for them to round-trip.
        /// </summary>
        [DataMember]
        public List<object> Nationalities { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int NumberOfBerths { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string PrimarySRMDescription { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public int? RecruitmentMemoCount { get; set; }
        [DataMember]
        public string ReqCellDesc { get; set; }
        [DataMember]
        public string RequirementId { get; set; }
        [DataMember]
        public int? RequirementStatusId { get; set; }
        [DataMember]
        public string RequirementSubStatusDescription { get; set; }
        [DataMember]
        public int? RequirementSubStatusId { get; set; }
        /// <summary>
        /// DataMember uses the property name as the serialized name by default, so renaming this
        /// property changes the data contract seen by other parties.
        /// </summary>
        [DataMember]
        public string RequirmentCancelNotes { get; set; }
        /// <summary>
        /// Salary is a free string, not a number, so no amount or currency parsing happens here.
        /// </summary>
        [DataMember]
        public string Salary { get; set; }
        [DataMember]
        public string SecondarySRMDescription { get; set; }
        [DataMember]
        public string SitId { get; set; }
        [DataMember]
        public bool USVisaRequired { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        [DataMember]
        public string VesselTypeShortDescription { get; set; }
    }
}

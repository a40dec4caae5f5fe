/*
 * Carries one crew requirement record as a data contract: the requested rank, vessel details,
 * contract terms, dates and recruitment metadata. Every property is a DataMember and there is no
 * behaviour, so callers get back exactly what the other side sent. Most scalar fields are
 * nullable, which lets a partially filled requirement tell "not given" apart from zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewRequirementMain
    {
        [DataMember]
        public string AdditionalBenefits { get; set; }
        [DataMember]
        public string AdditionalLanguageRequirement { get; set; }
        [DataMember]
        public string AssignedRecruiter { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string Charter { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        /// <summary>
        /// Contract length is split into a unit string and a nullable integer value, and both are
        /// needed to read it. A value of 6, for example, has no meaning without its unit.
        /// </summary>
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public int? ContractLengthValue { get; set; }
        [DataMember]
        public int? ContractTypeId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        [DataMember]
        public string EngineMaker { get; set; }
        /// <summary>
        /// ExactDateNeeded is a string, not a DateTime, so no date parsing or validation happens at
        /// this layer.
        /// </summary>
        [DataMember]
        public string ExactDateNeeded { get; set; }
        [DataMember]
        public bool? IsCriticalRequirement { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? NumberOfBerths { get; set; }
        [DataMember]
        public string OperationArea { get; set; }
        [DataMember]
        public string RaisedByUserId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string ReqCancelNotes { get; set; }
        [DataMember]
        public string ReqCplIdRecruitment { get; set; }
        [DataMember]
        public int? ReqSubStatus { get; set; }
        [DataMember]
        public string RequirementId { get; set; }
        [DataMember]
        public string Salary { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string SRMUserId { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string SupplyType { get; set; }
        /// <summary>
        /// VesselBuiltYear is also text, while deadweight is an int? and gross tonnage a float?.
        /// Tonnage therefore carries binary floating-point rounding rather than exact decimal
        /// digits.
        /// </summary>
        [DataMember]
        public string VesselBuiltYear { get; set; }
        [DataMember]
        public int? VesselDeadWeight { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public float? VesselGrossTonnage { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string RecruitmentClientName { get; set; }
        [DataMember]
        public string RecruitmentReasonId { get; set; }
        /// <summary>
        /// This is a non-nullable bool, so an omitted value arrives as false.
        /// </summary>
        [DataMember]
        public bool IsUsvisaRequired { get; set; }
    }
}

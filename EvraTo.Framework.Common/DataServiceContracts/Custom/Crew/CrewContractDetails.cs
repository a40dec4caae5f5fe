/*
 * A serializable data contract giving the full view of one crew contract. Most of the members come
 * in pairs: an id next to the text shown for it, such as AgentId and AgentName or RankId and
 * RankDescription. Durations are split into a nullable int and a separate unit string. Seniority,
 * signing, attachment and permanent employment data are carried alongside. Nullable value types
 * mark data that may be absent; the non-nullable ones arrive as 0, false or DateTime.MinValue when
 * the sender leaves them unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewContractDetails
    {
        /// <summary>
        /// This id pairs with the ContractStatus text further down, just as ContractTypeId pairs
        /// with ContractType.
        /// </summary>
        [DataMember]
        public string ContractStatusId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string AgentId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string ConditionOfServiceId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        /// <summary>
        /// ContractLength and ContractLengthUnits form a pair. ContractLOC, ContractLeavePeriod and
        /// ContractVariationDuration below follow the same split of an int count and a unit string.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public string ContractNote { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public string ContractTemplateId { get; set; }
        [DataMember]
        public string ContractTypeId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewOwnerSupplierType { get; set; }
        /// <summary>
        /// Several company and owner ids pair with text members that have no Name suffix:
        /// OwningCompanyId with OwningCompany, PrincipalCompanyId with PrincipalCompany,
        /// RegisteredOwnerId with RegisteredOwner, MLCOwnerId with MLCOwner and SigningCompanyId
        /// with SigningCompany. EmployerCompanyId is the exception; it pairs with
        /// EmployerCompanyName.
        /// </summary>
        [DataMember]
        public string EmployerCompanyId { get; set; }
        [DataMember]
        public string EngagementPlace { get; set; }
        /// <summary>
        /// This is a plain bool, so it is false when omitted.
        /// </summary>
        [DataMember]
        public bool IsVesselExistInPayroll { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string MLCOwnerId { get; set; }
        /// <summary>
        /// This nullable date sits beside NextSeniorityDate, NextSeniorityYear and
        /// NextSeniorityAllowance, which are separate members, so setting one leaves the others
        /// untouched.
        /// </summary>
        [DataMember]
        public DateTime? NextSeniority { get; set; }
        [DataMember]
        public string OwningCompanyId { get; set; }
        [DataMember]
        public string PayScaleWageId { get; set; }
        [DataMember]
        public string PrincipalCompanyId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RegisteredOwnerId { get; set; }
        [DataMember]
        public string RevisedContract { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string SigningCompanyId { get; set; }
        /// <summary>
        /// SigningManagerId pairs with SigningManager and SigningManagerEmail further down.
        /// </summary>
        [DataMember]
        public string SigningManagerId { get; set; }
        [DataMember]
        public DateTime? WageStart { get; set; }
        [DataMember]
        public string AgentName { get; set; }
        [DataMember]
        public string CloudEntityScannedId { get; set; }
        [DataMember]
        public string ConditionOfServiceDescription { get; set; }
        [DataMember]
        public string ConditionOfServiceType { get; set; }
        [DataMember]
        public DateTime? ConfirmedOnDate { get; set; }
        /// <summary>
        /// ContractStartDate and ContractEndDate are nullable, but ContractExpirationDate is not.
        /// </summary>
        [DataMember]
        public DateTime? ContractEndDate { get; set; }
        /// <summary>
        /// Because this is non-nullable, an unset expiration is sent as DateTime.MinValue, not nil.
        /// </summary>
        [DataMember]
        public DateTime ContractExpirationDate { get; set; }
        [DataMember]
        public int? ContractLOC { get; set; }
        [DataMember]
        public string ContractLOCUnit { get; set; }
        [DataMember]
        public int? ContractLeavePeriod { get; set; }
        [DataMember]
        public string ContractLeavePeriodUnit { get; set; }
        [DataMember]
        public string ContractStatus { get; set; }
        [DataMember]
        public string ContractTemplateDescription { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        /// <summary>
        /// This is a non-nullable int, so a count that was never set reads as 0, the same as no
        /// unsigned signatures.
        /// </summary>
        [DataMember]
        public int ContractUnSignedSignatureCount { get; set; }
        [DataMember]
        public int? ContractVariationDuration { get; set; }
        [DataMember]
        public string ContractVariationDurationUnits { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public int? CurrentVersion { get; set; }
        [DataMember]
        public string EmployerCompanyName { get; set; }
        [DataMember]
        public string EttDescription { get; set; }
        [DataMember]
        public bool ExcludeSignOnOffDays { get; set; }
        /// <summary>
        /// Two names are carried: FileName and FriendlyFileName. They are independent strings, so
        /// updating one does not change the other.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FriendlyFileName { get; set; }
        /// <summary>
        /// This is a nullable bool, so it can be true, false or unset. IsNextSeniorityIncrement and
        /// IsWageScalePersonal are nullable in the same way, while the other flags are plain bools.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool IsConfirmedBySeafarer { get; set; }
        /// <summary>
        /// This flag and IsConfirmedBySeafarer are plain bools, defaulting to false.
        /// </summary>
        [DataMember]
        public bool IsContractAttachmentOldSystem { get; set; }
        [DataMember]
        public bool? IsNextSeniorityIncrement { get; set; }
        [DataMember]
        public bool? IsWageScalePersonal { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string MLCOwner { get; set; }
        [DataMember]
        public decimal? NextSeniorityAllowance { get; set; }
        [DataMember]
        public DateTime? NextSeniorityDate { get; set; }
        [DataMember]
        public int? NextSeniorityYear { get; set; }
        [DataMember]
        public string OwningCompany { get; set; }
        [DataMember]
        public string PayBasisContractTypeDescription { get; set; }
        [DataMember]
        public string PayBasisContractTypeId { get; set; }
        [DataMember]
        public string PayCenterId { get; set; }
        [DataMember]
        public string PermanentEmploymentCompanyDescription { get; set; }
        /// <summary>
        /// The permanent employment company's start and end dates are both nullable, so an
        /// open-ended or unknown range can be sent.
        /// </summary>
        [DataMember]
        public DateTime? PermanentEmploymentCompanyEndDate { get; set; }
        [DataMember]
        public DateTime? PermanentEmploymentCompanyStartDate { get; set; }
        [DataMember]
        public string PortCountryId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PrincipalCompany { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankOnBoard { get; set; }
        [DataMember]
        public string RegisteredOwner { get; set; }
        /// <summary>
        /// Seniority is a non-nullable int, while SeniorityYear and SeniorityPayType are nullable,
        /// so only those two can be unset.
        /// </summary>
        [DataMember]
        public int Seniority { get; set; }
        [DataMember]
        public int? SeniorityPayType { get; set; }
        [DataMember]
        public int? SeniorityYear { get; set; }
        /// <summary>
        /// This is a non-nullable int, so an unset status id arrives as 0.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string SigningCompany { get; set; }
        [DataMember]
        public string SigningManager { get; set; }
        [DataMember]
        public string SigningManagerEmail { get; set; }
        [DataMember]
        public string TravelPayId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WageScaleHeaderDescription { get; set; }
    }
}

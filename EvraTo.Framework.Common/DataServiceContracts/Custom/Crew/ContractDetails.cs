/*
 * A serializable data contract for a crew contract's setup. It holds the crew, rank, lineup and
 * port ids, the company and owner ids, the dates, and a contract length with its unit. It shares
 * many property names with CrewContractDetails, but the names do not all match.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class ContractDetails
    {
        /// <summary>
        /// The name is spelled AgendId here, while CrewContractDetails uses AgentId, so copying
        /// values by property name would not carry it across.
        /// </summary>
        [DataMember]
        public string AgendId { get; set; }
        [DataMember]
        public string ContractDetailId { get; set; }
        /// <summary>
        /// The length is a nullable int, and its unit is a separate string in ContractLengthUnit.
        /// CrewContractDetails spells that unit ContractLengthUnits.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string ContractStatusId { get; set; }
        [DataMember]
        public string ContractTemplateId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string EmployerCompanyId { get; set; }
        [DataMember]
        public string EngagementPlace { get; set; }
        /// <summary>
        /// These two bools are non-nullable, so each is false when omitted.
        /// </summary>
        [DataMember]
        public bool IsCrewOwnerTypeSupply { get; set; }
        [DataMember]
        public bool IsVesselExistInPayroll { get; set; }
        /// <summary>
        /// JoiningDate, LastSeniority, StartDate and WageStart are nullable, so any can be absent.
        /// </summary>
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public DateTime? LastSeniority { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string MLCCompanyId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string OwningCompanyId { get; set; }
        [DataMember]
        public string PayrollContractId { get; set; }
        /// <summary>
        /// This counterpart is named PayScaleWageId in CrewContractDetails.
        /// </summary>
        [DataMember]
        public string PayscaleItemId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PrincipalCompanyId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RegisteredOwnerId { get; set; }
        [DataMember]
        public string RevisedContract { get; set; }
        [DataMember]
        public string ServiceContractTypeId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string SigningCompanyId { get; set; }
        [DataMember]
        public string SigningManagerId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// This is a string, unlike CrewContractDetails.CurrentVersion, which is a nullable int.
        /// </summary>
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public DateTime? WageStart { get; set; }
    }
}

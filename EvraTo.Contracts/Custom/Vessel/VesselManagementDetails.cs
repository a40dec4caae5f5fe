/*
 * Gathers one vessel management record into a single data contract: owner and client companies,
 * the management company, several date ranges, authorisation limits, per-account currency lists,
 * office and responsibility service lists, crew profile and ship money details. Nested objects and
 * lists are serialized inside this object, so one instance carries the whole graph. Every DateTime
 * and decimal property is nullable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManagementDetails
    {
        [DataMember]
        public string VesselManagementId { get; set; }
        /// <summary>
        /// BeneficiaryOwner, GroupEffectiveClient, RegisteredOwner, VesselOwner and
        /// ManagementContractingCompany share the CompanySearchResponse type, so only the property
        /// name tells them apart.
        /// </summary>
        [DataMember]
        public CompanySearchResponse BeneficiaryOwner { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        [DataMember]
        public CompanySearchResponse GroupEffectiveClient { get; set; }
        /// <summary>
        /// ManagementCompany uses VesselManagementCompanyDetail, which carries its own VesselId;
        /// nothing here checks that it matches VesselId on this object.
        /// </summary>
        [DataMember]
        public VesselManagementCompanyDetail ManagementCompany { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string ManagementOfficeTypeId { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ProcurementEndDate { get; set; }
        [DataMember]
        public DateTime? ProcurementStartDate { get; set; }
        [DataMember]
        public CompanySearchResponse RegisteredOwner { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public CompanySearchResponse VesselOwner { get; set; }
        /// <summary>
        /// The authorisation limits are decimal?, so null and an explicit 0 stay distinct when
        /// serialized.
        /// </summary>
        [DataMember]
        public decimal? AuthorisationVesselLimit { get; set; }
        [DataMember]
        public decimal? AuthorisationOfficeLimit { get; set; }
        [DataMember]
        public decimal? AuthorisationLimitLevel1 { get; set; }
        [DataMember]
        public decimal? AuthorisationLimitLevel2 { get; set; }
        [DataMember]
        public decimal? AuthorisationLimitLevel3 { get; set; }
        [DataMember]
        public decimal? ClientAuthorisationLimit { get; set; }
        [DataMember]
        public DateTime? AccountEndDate { get; set; }
        [DataMember]
        public bool? FundingRequired { get; set; }
        [DataMember]
        public decimal? AuthorisationFreightLimit { get; set; }
        /// <summary>
        /// CompanyId and CoyId are separate strings, and this class does not relate them.
        /// </summary>
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public CompanySearchResponse ManagementContractingCompany { get; set; }
        [DataMember]
        public string VlkIdInvoiceType { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
        /// <summary>
        /// The five account currency lists and TransactionTypes hold many VesselSpecificAttribute
        /// items each, while PaymentLimit and EditTravelDays hold a single one.
        /// </summary>
        [DataMember]
        public List<VesselSpecificAttribute> CashAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> WelfareAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> SlopchestAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> PaymentCardAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> CommunicationsAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> TransactionTypes { get; set; }
        [DataMember]
        public VesselSpecificAttribute PaymentLimit { get; set; }
        [DataMember]
        public VesselSpecificAttribute EditTravelDays { get; set; }
        /// <summary>
        /// CrewProfile and ShipMoneyDetails name their types in full because
        /// EvraTo.DataServices.Shared.Contracts.Vessel is not imported by a using directive here.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselCrewProfileDetail CrewProfile { get; set; }
        /// <summary>
        /// Each office and responsibility service item carries its own VesselManagementId, and
        /// nothing in this class ties it to VesselManagementId above.
        /// </summary>
        [DataMember]
        public List<VesselManagementOfficeService> OfficeServices { get; set; }
        [DataMember]
        public List<VesselManagementResponsibilityService> ResponsibilityServices { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselManagementShipMoneyDetails ShipMoneyDetails { get; set; }
        /// <summary>
        /// IsRelieverNotRequired is a plain bool, so an omitted value deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsRelieverNotRequired { get; set; }
    }
}

/*
 * Data contract summarising one vessel for a crew list. It covers identity, registry, type, flag
 * country, tonnage and length, and management and office assignments. It also holds client and
 * wage-group settings, feature flags, training systems, invoicing and budget details, and supplier
 * and payment-card periods. It has no behaviour, so any relationship between its fields is kept by
 * whoever fills it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewListVesselSummary
    {
        [DataMember]
        public string PaymentCardProviderType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Held as a string rather than a number, so it is compared and displayed as text.
        /// </summary>
        [DataMember]
        public string InternationalMaritimeOrganizationNumber { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// Deadweight is a nullable decimal while GrossTon and VesLoa are nullable floats, so
        /// arithmetic combining them needs an explicit conversion.
        /// </summary>
        [DataMember]
        public decimal? VesselDeadWeightTonnage { get; set; }
        [DataMember]
        public float? GrossTon { get; set; }
        [DataMember]
        public string ManagementOfficeType { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public int? NumberOfCrewOnBoard { get; set; }
        /// <summary>
        /// A nullable DateTime rather than an int, so a year has to be read from its Year property.
        /// </summary>
        [DataMember]
        public DateTime? VesselBuildYear { get; set; }
        [DataMember]
        public string FleetPersonnelManager { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string CrewingOfficeName { get; set; }
        [DataMember]
        public string VesselClientName { get; set; }
        [DataMember]
        public string VesselClientId { get; set; }
        [DataMember]
        public string WageGroupTypeId { get; set; }
        [DataMember]
        public string ECDISModel { get; set; }
        [DataMember]
        public string ConfigurationType { get; set; }
        [DataMember]
        public string PlanningCellDesc { get; set; }
        [DataMember]
        public string PlanningFleetDesc { get; set; }
        [DataMember]
        public string VesselOfficialNumber { get; set; }
        [DataMember]
        public string PortOfRegistry { get; set; }
        /// <summary>
        /// These three flags are non-nullable, so an omitted value reads as false. The later
        /// IsPOEAPrintingEnable, IsFly2cEnable, CanExportToKronos and IsCrewChangeForOffice flags
        /// are nullable and can arrive as null.
        /// </summary>
        [DataMember]
        public bool IsForwardPlanningApplicable { get; set; }
        [DataMember]
        public bool IsOptimiserEnabled { get; set; }
        [DataMember]
        public bool HasActiveWageScales { get; set; }
        [DataMember]
        public string VesselWageGroupId { get; set; }
        [DataMember]
        public string VesselGroupType { get; set; }
        [DataMember]
        public float? VesLoa { get; set; }
        [DataMember]
        public string EngineMaker { get; set; }
        [DataMember]
        public string EngineType { get; set; }
        [DataMember]
        public string FleetManager { get; set; }
        [DataMember]
        public string VesselFleetDesc { get; set; }
        [DataMember]
        public bool? IsPOEAPrintingEnable { get; set; }
        [DataMember]
        public int? VesselLSACrewCount { get; set; }
        [DataMember]
        public bool? IsFly2cEnable { get; set; }
        [DataMember]
        public bool? CanExportToKronos { get; set; }
        [DataMember]
        public bool? IsCrewChangeForOffice { get; set; }
        /// <summary>
        /// A nullable count, where null means no count was supplied, which is not the same as zero.
        /// </summary>
        [DataMember]
        public int? TrainingSystemsCount { get; set; }
        [DataMember]
        public string TrainingSystemAbbr { get; set; }
        [DataMember]
        public string TrainingSystemDesc { get; set; }
        /// <summary>
        /// These are non-nullable switches that default to false when not set.
        /// </summary>
        [DataMember]
        public bool ShowCBA { get; set; }
        [DataMember]
        public bool CanUserAccessWageScalePersonalisation { get; set; }
        [DataMember]
        public string VesselInvoiceTypeId { get; set; }
        [DataMember]
        public string VesselInvoiceType { get; set; }
        [DataMember]
        public int? VesselBudgetCount { get; set; }
        /// <summary>
        /// The supplier and payment-card periods each have nullable start and end dates. The
        /// contract does not check that a start precedes its end.
        /// </summary>
        [DataMember]
        public string SupplierDescription { get; set; }
        [DataMember]
        public DateTime? SupplierStartDate { get; set; }
        [DataMember]
        public DateTime? SupplierEndDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? PaymentCardProviderStartDate { get; set; }
        [DataMember]
        public DateTime? PaymentCardProviderEndDate { get; set; }
        /// <summary>
        /// Also a nullable DateTime, so the budget year comes from its Year property.
        /// </summary>
        [DataMember]
        public DateTime? BudgetYear { get; set; }
    }
}

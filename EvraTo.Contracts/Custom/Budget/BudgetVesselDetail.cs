/*
 * Describes a vessel for budgeting: identity and type, company and client, managing office, flag,
 * deadweight, build and management dates, chart of accounts, currency, wage group and main engine
 * data. Every member except LastBudgetYear is a string or nullable, so a missing value stays null,
 * while LastBudgetYear reads 0 when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetVesselDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesImonumber { get; set; }
        [DataMember]
        public string VesShortName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselTypeDesc { get; set; }
        [DataMember]
        public string VesTypeGroupId { get; set; }
        [DataMember]
        public string VesTypeGroupDesc { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesManagementOfficeId { get; set; }
        [DataMember]
        public string VesManagementOfficeDesc { get; set; }
        [DataMember]
        public string VesselFlagId { get; set; }
        [DataMember]
        public string VesselFlagCountry { get; set; }
        [DataMember]
        public decimal? VesSumDwt { get; set; }
        /// <summary>
        /// A full DateTime rather than a year, and DataContractSerializer keeps its DateTimeKind on
        /// the wire.
        /// </summary>
        [DataMember]
        public DateTime? VesDateBuilt { get; set; }
        /// <summary>
        /// Management period bounds are both nullable, and nothing here checks that the end follows
        /// the start.
        /// </summary>
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string ChartOfAccountId { get; set; }
        [DataMember]
        public string ChartOfAccountDesc { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VesselSize { get; set; }
        [DataMember]
        public int LastBudgetYear { get; set; }
        /// <summary>
        /// Financial year bounds travel separately from LastBudgetYear and are not derived from it
        /// here.
        /// </summary>
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        [DataMember]
        public string WageGroupDescription { get; set; }
        [DataMember]
        public string MEMakerDescription { get; set; }
        [DataMember]
        public string MEModelDescription { get; set; }
        /// <summary>
        /// Nullable decimal, while CreateBudgetVesselDetails carries MainEngineMCR as double?, so
        /// copying between the two needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal? MEMCR { get; set; }
    }
}

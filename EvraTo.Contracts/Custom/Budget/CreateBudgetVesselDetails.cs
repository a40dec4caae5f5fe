/*
 * Carries the vessel facts entered when a budget is created: type and subtype, name, build date,
 * engine makers, models and MCR, deadweight, flag, company, client, chart of accounts, management
 * type, currency, dates, fees, trading area, hull value, financial year and wage group.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CreateBudgetVesselDetails
    {
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselSubTypeId { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Holds a full DateTime, not an integer year.
        /// </summary>
        [DataMember]
        public DateTime? BuiltYear { get; set; }
        [DataMember]
        public string MainEngineMaker { get; set; }
        [DataMember]
        public string MainEngineModel { get; set; }
        /// <summary>
        /// Engine power, deadweight and hull value are binary floating-point doubles, unlike the
        /// decimal MEMCR and VesSumDwt of BudgetVesselDetail.
        /// </summary>
        [DataMember]
        public double? MainEngineMCR { get; set; }
        [DataMember]
        public string AuxMaker { get; set; }
        [DataMember]
        public string AuxModel { get; set; }
        [DataMember]
        public double? AuxMCR { get; set; }
        [DataMember]
        public string IMONumber { get; set; }
        [DataMember]
        public double? DeadWeight { get; set; }
        [DataMember]
        public string VesselFlagId { get; set; }
        [DataMember]
        public string VesselFlagName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CBAId { get; set; }
        /// <summary>
        /// A nullable decimal, while BudgetYear is a nullable int.
        /// </summary>
        [DataMember]
        public decimal? BudgetMonth { get; set; }
        [DataMember]
        public string BudgetChartHeaderId { get; set; }
        [DataMember]
        public string COAId { get; set; }
        [DataMember]
        public string ChartOfAccount { get; set; }
        [DataMember]
        public ManagementType? ManagementType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public decimal? ManagementFees { get; set; }
        [DataMember]
        public string TradingAreaId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public double? HullValue { get; set; }
        /// <summary>
        /// Financial year bounds are independent of StartDate and EndDate, and nothing here checks
        /// their order.
        /// </summary>
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        [DataMember]
        public string WageGroupDescription { get; set; }
        /// <summary>
        /// The only non-nullable member, so an omitted value reads as 0.
        /// </summary>
        [DataMember]
        public int LastBudgetYear { get; set; }
    }
}

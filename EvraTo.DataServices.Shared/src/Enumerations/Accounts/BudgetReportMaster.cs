/*
 * Maps each budget report option to a display Name and, in KeyValue, a file name. Thirteen of the
 * keys are .rpt files and one is an .xls workbook. Several members share a file name or a display
 * Name, so only the member itself identifies a report uniquely.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetReportMaster
    {
        [EnumValueData(Name = "Budget Details Report", KeyValue = "SMBBudgetDetailsReport.rpt")]
        SMBBudgetDetailsReport = 0,
        [EnumValueData(Name = "INCLUSION & EXCLUSION", KeyValue = "BudgetInclusionExclusionReport.rpt")]
        BudgetInclusionExclusionReport = 1,
        [EnumValueData(Name = "LO CALCULATOR", KeyValue = "BudgetLubOilCalculatorReport.rpt")]
        BudgetLubeOilCalculatorReport = 2,
        [EnumValueData(Name = "COMMENTS", KeyValue = "BudgetRemarksReport.rpt")]
        BudgetRemarksReport = 3,
        [EnumValueData(Name = "BUDGET SUMMARY", KeyValue = "BudgetSummaryReport.rpt")]
        BudgetSummaryReport = 4,
        [EnumValueData(Name = "TECHNICAL", KeyValue = "BudgetTechnicalReport.rpt")]
        BudgetTechnicalReport = 5,
        [EnumValueData(Name = "CREW - BREAKDOWN", KeyValue = "BudgetCrewReport.rpt")]
        BudgetCrewReport = 6,
        /// <summary>
        /// BudgetExternalDataReportMs and BudgetExternalDataReportBcg have the same file name and
        /// differ only in Name. The file name alone cannot tell which of the two was chosen.
        /// </summary>
        [EnumValueData(Name = "ALDAVAN", KeyValue = "BudgetExternalDataReport.rpt")]
        BudgetExternalDataReportMs = 7,
        [EnumValueData(Name = "BCG", KeyValue = "BudgetExternalDataReport.rpt")]
        BudgetExternalDataReportBcg = 8,
        /// <summary>
        /// "TECHNICAL" is also the Name of BudgetTechnicalReport. The two operational members here
        /// share one file name and differ only in their Name, TECHNICAL or CREW.
        /// </summary>
        [EnumValueData(Name = "TECHNICAL", KeyValue = "BudgetCostInOperationalChartReport.rpt")]
        BudgetTechnicalReportOperational = 9,
        [EnumValueData(Name = "CREW", KeyValue = "BudgetCostInOperationalChartReport.rpt")]
        BudgetCrewReportOperaional = 10,
        /// <summary>
        /// This is the only key that is not an .rpt file. Code that treats every key here as an
        /// .rpt report would not fit this member.
        /// </summary>
        [EnumValueData(Name = "SpeculativeDailyOpex", KeyValue = "Budget_Speculative_Daily_Opex_Report_template.xls")]
        SpeculativeDailyOpexExcelTemplate = 11,
        [EnumValueData(Name = "BUDGET DETAILS", KeyValue = "BudgetDetails.rpt")]
        BudgetDetails = 12,
        /// <summary>
        /// Payroll_PayScaleItemsList keeps the underscore of its file name in the member name. It
        /// is the only member whose Name is not about budgets.
        /// </summary>
        [EnumValueData(Name = "Payroll Pay Scale Items List", KeyValue = "Payroll_PayScaleItemsList.rpt")]
        Payroll_PayScaleItemsList = 13,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

}

/*
 * Report masters, each tied by EnumValueData to a display Name and a numeric KeyValue string. The
 * key is neither the enum value nor in ascending order: ProfitAndLoss is 0 with key 1,
 * SyriFenBalanceSheet is 1 with key 10, and BalanceSheet is 7 with key 3. The report number
 * therefore cannot be derived from the value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum ReportMasterType
    {
        [EnumValueData(Name = "Profit & Loss", KeyValue = "1")]
        ProfitAndLoss,
        [EnumValueData(Name = "MC Shipping Balance Sheet", KeyValue = "10")]
        SyriFenBalanceSheet,
        [EnumValueData(Name = "MC Shipping P&L", KeyValue = "11")]
        SyriFenPL,
        [EnumValueData(Name = "MC Shipping Trial Balance", KeyValue = "14")]
        SyriFenTrialBalance,
        [EnumValueData(Name = "IMC AIS Report", KeyValue = "15")]
        IMCAISReport,
        [EnumValueData(Name = "Vessel Gross Margin Report", KeyValue = "16")]
        VesselGrossMarginReport,
        [EnumValueData(Name = "Ledger Balances Text Export", KeyValue = "17")]
        LedgerBalancesTextExport,
        [EnumValueData(Name = "Balance Sheet", KeyValue = "3")]
        BalanceSheet,
        [EnumValueData(Name = "Running / Operational Cost", KeyValue = "5")]
        RunningOperationalCost,
        [EnumValueData(Name = "Running / Operational Cost Drilldown Analysis", KeyValue = "6")]
        RunningOperationalCostDrilldown,
        [EnumValueData(Name = "Expenditure Statement", KeyValue = "7")]
        ExpenditureStatement,
        [EnumValueData(Name = "Funding Position", KeyValue = "8")]
        FundingPosition,
        /// <summary>
        /// DoceLedger (12) carries key 1, the same KeyValue as ProfitAndLoss.
        /// </summary>
        [EnumValueData(Name = "Doce Ledger", KeyValue = "1")]
        DoceLedger
    }
}

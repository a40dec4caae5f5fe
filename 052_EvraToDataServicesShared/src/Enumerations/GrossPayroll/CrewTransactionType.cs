namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Kinds of crew pay transaction. The stored key is the numeric value written as a string, so
    /// renumbering a member changes its stored code too.
    /// </summary>
    public enum CrewTransactionType
    {
        [EnumValueData(Name = "Deduction", KeyValue = "0")]
        Deduction = 0,
        [EnumValueData(Name = "Standard Earning", KeyValue = "1")]
        StandardEarning = 1,
        [EnumValueData(Name = "Optional Earning", KeyValue = "2")]
        OptionalEarning = 2,
        [EnumValueData(Name = "Contribution", KeyValue = "3")]
        Contribution = 3,
        [EnumValueData(Name = "Expense", KeyValue = "4")]
        Expense = 4,
        ADDITIONAL_BONUS = 5,
        AdditionalEarning = 6,
        AdditionalEarnings = 7,
        Allowance = 8,
        Bonus = 9,
        Contractual = 10,
        ContractualEarning = 11,
        ContractualPayment = 12,
        DEDUCTION = 13,
        Deducted = 14,
        DeductionsInTax = 15,
        Earning = 16,
        EarningContractual = 17,
        EarningNonContractual = 18,
        Expenses = 19,
        HOLD_CANCEL = 20,
        ManualCrewExpenses = 21,
        ManualDeduction = 22,
        ManualNonTaxableAddition = 23,
        ManualTaxableAddition = 24,
        Monthly = 25,
        OneOff = 26,
        PayrollContribution = 27,
        RETENTION = 28,
        Recurring = 29,
        START_EXT = 30,
    }
}

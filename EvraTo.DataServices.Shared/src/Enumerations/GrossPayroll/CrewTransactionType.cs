namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Kinds of crew pay transaction. The stored key is the numeric value written as a string, so
    /// renumbering a member changes its stored code too. A member that names the same pay attribute
    /// as another (Expenses and Expense, PayrollContribution and Contribution, AdditionalEarnings
    /// and AdditionalEarning, EarningContractual and ContractualEarning) carries that member's key
    /// instead of its own number; DEDUCTION is Deduction itself.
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
        [EnumValueData(KeyValue = "5")]
        ADDITIONAL_BONUS = 5,
        [EnumValueData(KeyValue = "6")]
        AdditionalEarning = 6,
        [EnumValueData(KeyValue = "6")]
        AdditionalEarnings = 7,
        [EnumValueData(KeyValue = "8")]
        Allowance = 8,
        [EnumValueData(KeyValue = "9")]
        Bonus = 9,
        [EnumValueData(KeyValue = "10")]
        Contractual = 10,
        [EnumValueData(KeyValue = "11")]
        ContractualEarning = 11,
        [EnumValueData(KeyValue = "12")]
        ContractualPayment = 12,
        [EnumValueData(Name = "Deduction", KeyValue = "0")]
        DEDUCTION = Deduction,
        [EnumValueData(KeyValue = "14")]
        Deducted = 14,
        [EnumValueData(KeyValue = "15")]
        DeductionsInTax = 15,
        [EnumValueData(KeyValue = "16")]
        Earning = 16,
        [EnumValueData(KeyValue = "11")]
        EarningContractual = 17,
        [EnumValueData(KeyValue = "18")]
        EarningNonContractual = 18,
        [EnumValueData(KeyValue = "4")]
        Expenses = 19,
        [EnumValueData(KeyValue = "20")]
        HOLD_CANCEL = 20,
        [EnumValueData(KeyValue = "21")]
        ManualCrewExpenses = 21,
        [EnumValueData(KeyValue = "22")]
        ManualDeduction = 22,
        [EnumValueData(KeyValue = "23")]
        ManualNonTaxableAddition = 23,
        [EnumValueData(KeyValue = "24")]
        ManualTaxableAddition = 24,
        [EnumValueData(KeyValue = "25")]
        Monthly = 25,
        [EnumValueData(KeyValue = "26")]
        OneOff = 26,
        [EnumValueData(KeyValue = "3")]
        PayrollContribution = 27,
        [EnumValueData(KeyValue = "28")]
        RETENTION = 28,
        [EnumValueData(KeyValue = "29")]
        Recurring = 29,
        [EnumValueData(KeyValue = "30")]
        START_EXT = 30,
    }
}

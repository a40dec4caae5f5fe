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
    }
}

namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// Codes of local settings and attribute tables, used as the keys they are looked up by.
    /// </summary>
    public static class LocalCodes
    {
        public const string CrewExpensePreferredCurrency = nameof(CrewExpensePreferredCurrency);
        public const string GBL_Crew_Expense_Maximum_USD_Payout = nameof(GBL_Crew_Expense_Maximum_USD_Payout);
    }
}

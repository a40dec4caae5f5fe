namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum LocalCodes
    {
        CrewExpensePreferredCurrency,
        GBL_Crew_Expense_Maximum_USD_Payout,
    }
}

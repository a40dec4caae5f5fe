namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OnboardAttributeLookupCode
    {
        AccountType,
        TransactionType,
    }
}
